/*
 * Reacts when another collider enters this object's trigger and picks a response by the other
 * object's tag. Enemy, Star, Skull and Treasure contacts first raise per-item counters on
 * GamePlayManager for each active item flag. They then award score through PlayerManager, show the
 * floating point value, play a sound and tell the picked object to destroy itself. A skull counts
 * as a pickup only while the Power preference is on; otherwise it ends the run. Ice and Wood
 * contacts are passed to PlayerCollisionUtils.
 */
using UnityEngine;

public class ConnectorCollision : MonoBehaviour
{
    void Start()
    {
    }

    /// <summary>
    /// The tag checks are separate ifs, but an object has one tag, so each contact runs one block
    /// at most. Inside a block the item checks are also independent: with stretching and
    /// restricting both on, one enemy raises two counters and runs the endless or mission check
    /// twice.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.CompareTag("Enemy"))
        {
            // Slowing counts enemy dots only in Endless mode; in Stories mode this block adds
            // nothing.
            if (ItemsManager.Instance.IsSlowing)
            {
                if (GamePlayManager.Instance.TypeOfScene == SceneType.EndlessMode)
                {
                    GamePlayManager.Instance.EndlessSlowCollectDot++;
                    GamePlayManager.Instance.EndlessCheckForUseItemAndCollect();
                }
            }

            // Stories mode feeds the mission counters and re-checks mission completion; any other
            // scene type falls through to the endless counters.
            if (ItemsManager.Instance.IsStretching)
            {
                if (GamePlayManager.Instance.TypeOfScene == SceneType.StoriesMode)
                {
                    GamePlayManager.Instance.StretchGetDot++;
                    GamePlayManager.Instance.CheckAllMissionComplete();
                }
                else
                {
                    GamePlayManager.Instance.EndlessStretchCollectDot++;
                    GamePlayManager.Instance.EndlessCheckForUseItemAndCollect();
                }
            }

            if (ItemsManager.Instance.IsRestrict)
            {
                if (GamePlayManager.Instance.TypeOfScene == SceneType.StoriesMode)
                {
                    GamePlayManager.Instance.RestrictGetDot++;
                    GamePlayManager.Instance.CheckAllMissionComplete();
                }
                else
                {
                    GamePlayManager.Instance.EndlessRestrictCollectDot++;
                    GamePlayManager.Instance.EndlessCheckForUseItemAndCollect();
                }
            }

            // Scoring needs the DestroyEnemy component. An Enemy-tagged object without it still
            // moves the item counters above but gives no score, sound or removal. An enemy
            // touching this trigger never ends the game, whatever Power is set to.
            DestroyEnemy de = col.GetComponent<DestroyEnemy>();
            if (de != null)
            {
                PlayerManager.Instance.IncrementScore(10);
                AudioManager.Instance.PlayCoinPickSound();
                GamePlayUIManager.Instance.Point3D.SetPositionAndValue(col.transform, 10);
                de.Destroy();
            }
        }
        if (col.gameObject.CompareTag("Star"))
        {
            if (ItemsManager.Instance.IsStretching)
            {
                if (GamePlayManager.Instance.TypeOfScene == SceneType.StoriesMode)
                {
                    GamePlayManager.Instance.StretchingGetStar++;
                    GamePlayManager.Instance.CheckAllMissionComplete();
                }
                else
                {
                    GamePlayManager.Instance.EndlessStretchCollectStar++;
                    GamePlayManager.Instance.EndlessCheckForUseItemAndCollect();
                }
            }

            if (ItemsManager.Instance.IsRestrict)
            {
                if (GamePlayManager.Instance.TypeOfScene == SceneType.StoriesMode)
                {
                    GamePlayManager.Instance.RestrictingGetStar++;
                    GamePlayManager.Instance.CheckAllMissionComplete();
                }
                else
                {
                    GamePlayManager.Instance.EndlessRestrictCollectStar++;
                    GamePlayManager.Instance.EndlessCheckForUseItemAndCollect();
                }
            }

            if (ItemsManager.Instance.IsSlowing)
            {
                if (GamePlayManager.Instance.TypeOfScene == SceneType.StoriesMode)
                {
                    GamePlayManager.Instance.SlowGetStar++;
                    GamePlayManager.Instance.CheckAllMissionComplete();
                }
                else
                {
                    GamePlayManager.Instance.EndlessSlowCollectStar++;
                    GamePlayManager.Instance.EndlessCheckForUseItemAndCollect();
                }
            }

            // Power is read from the saved preferences rather than ItemsManager, so it is counted
            // alongside any active item.
            if (PlayerPrefsManager.Instance.Power)
            {
                if (GamePlayManager.Instance.TypeOfScene == SceneType.StoriesMode)
                {
                    GamePlayManager.Instance.PowerGetStar++;
                    GamePlayManager.Instance.CheckAllMissionComplete();
                }
                else
                {
                    GamePlayManager.Instance.EndlessPowerCollectStar++;
                    GamePlayManager.Instance.EndlessCheckForUseItemAndCollect();
                }
            }


            // A star adds 1 star and 30 points, the same 30 shown in the floating label.
            DestroyStar ds = col.GetComponent<DestroyStar>();
            if (ds != null)
            {
                PlayerManager.Instance.IncrementStar(1);
                PlayerManager.Instance.IncrementScore(30);
                GamePlayUIManager.Instance.Point3D.SetPositionAndValue(col.transform, 30);
                AudioManager.Instance.PlayStarPickSound();
                ds.DestroyStarObject();
            }
        }
        if (col.gameObject.CompareTag("Skull"))
        {
            // With Power on the skull is broken for 30 points. Only the endless counters are
            // raised here, so in Stories mode this trigger records no skull mission progress.
            if (PlayerPrefsManager.Instance.Power)
            {
                if (GamePlayManager.Instance.TypeOfScene == SceneType.EndlessMode)
                {
                    if (ItemsManager.Instance.IsStretching)
                    {
                        GamePlayManager.Instance.EndlessStretchCollectSkull++;
                        GamePlayManager.Instance.EndlessCheckForUseItemAndCollect();
                    }

                    if (ItemsManager.Instance.IsRestrict)
                    {
                        GamePlayManager.Instance.EndlessRestrictCollectSkull++;
                        GamePlayManager.Instance.EndlessCheckForUseItemAndCollect();
                    }
                }

                // The power effect plays before the DestroySkull lookup, so it also runs when that
                // component is missing and nothing is scored.
                if (FailExplosion.Instance != null)
                {
                    FailExplosion.Instance.PlayPowerEffect(col.transform);
                }
                DestroySkull des = col.GetComponent<DestroySkull>();

                if (des != null)
                {
                    PlayerManager.Instance.IncrementSkull(1);
                    PlayerManager.Instance.IncrementScore(30);
                    GamePlayUIManager.Instance.Point3D.SetPositionAndValue(col.transform, 30);
                    AudioManager.Instance.PlaySkullPickSound();
                    des.DestroySkullObject();
                }
            }
            else
            {
                // The whole fail sequence sits inside this null check: the explosion, disabling
                // the end colliders, GameOver and setting RotatorState to Over. Without a
                // FailExplosion instance a skull hit does nothing.
                if (FailExplosion.Instance != null)
                {
                    FailExplosion.Instance.PlayExplosionEffect(PlayerConfig.Instance.ColorA, PlayerConfig.Instance.ColorB, col.transform.position);
                    // Disabling the end colliders before GameOver stops those colliders from
                    // reporting new contacts into EndCollision's fail path.
                    DisableAllEndColliders();
                    GamePlayManager.Instance.GameOver();
                    PlayerConfig.Instance.RotatorState = RotatorState.Over;
                }
            }
        }

        if (col.gameObject.CompareTag("Treasure"))
        {
            // Treasure is counted only in Stories mode, but the effect, sound and removal happen
            // in every mode, and it adds no score.
            if (GamePlayManager.Instance.TypeOfScene == SceneType.StoriesMode)
            {
                PlayerManager.Instance.IncrementTreasure();
            }
            if (FailExplosion.Instance != null)
            {
                FailExplosion.Instance.PlayPowerEffect(col.transform);
            }

            DestroyTreasure des = col.gameObject.GetComponent<DestroyTreasure>();
            if (des != null)
            {
                AudioManager.Instance.PlayStarPickSound();
                des.DestroyTreasureObject();
            }
        }

        if (col.gameObject.CompareTag("Ice"))
        {
            // The trigger variants of the helpers are used because this callback receives a
            // Collider2D, not a Collision2D.
            PlayerCollisionUtils.PlayerHitIceTrigger(col);
        }

        if (col.gameObject.CompareTag("Wood"))
        {
            PlayerCollisionUtils.PlayerHitWoodenBoxTrigger(col);
        }
    }

    /// <summary>
    /// Finds each active EndCollision in the scene and disables the Collider2D on its GameObject.
    /// </summary>
    void DisableAllEndColliders()
    {
        var endColliders = FindObjectsOfType<EndCollision>();

        foreach (var collider in endColliders)
        {
            collider.GetComponent<Collider2D>().enabled = false;
        }
    }
}
