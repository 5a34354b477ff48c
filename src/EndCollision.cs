/*
 * Handles non-trigger collisions on this object and picks a response by the other object's tag,
 * like ConnectorCollision's trigger handler but with stricter rules for enemies. An enemy is
 * destroyed for score only while the Power preference is on. Without Power, an enemy or a skull
 * triggers the explosion and game over. Stars, skulls and treasure raise per-item counters on
 * GamePlayManager, award score through PlayerManager and tell the object to destroy itself. Ice
 * and Wood are handed to the Collision2D variants in PlayerCollisionUtils.
 */
using UnityEngine;

public class EndCollision : MonoBehaviour
{
    void Start()
    {
    }

    /// <summary>
    /// Collision2D.transform is the other object's transform, so effects and labels appear at the
    /// hit object. Each active item flag raises its own counter, so two active items mean two
    /// increments and two completion checks for a single hit.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.CompareTag("Enemy"))
        {
            // Slowing is not checked for enemies here, so a hit while only slowing is active moves
            // no counter before the Power test.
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

            // Power decides whether an enemy is a pickup or fatal. The item counters above are
            // raised in both cases, including on the hit that ends the game.
            if (PlayerPrefsManager.Instance.Power)
            {
                FailExplosion.Instance.PlayPowerEffect(col.transform);

                // The enemy is worth 10 points, matching the value shown in the floating label.
                DestroyEnemy de = col.gameObject.GetComponent<DestroyEnemy>();
                if (de != null)
                {
                    PlayerManager.Instance.IncrementScore(10);
                    GamePlayUIManager.Instance.Point3D.SetPositionAndValue(col.transform, 10);
                    AudioManager.Instance.PlayCoinPickSound();
                    de.Destroy();
                }
            }
            else
            {
                // The fail sequence depends on FailExplosion existing; if it is missing, an enemy
                // hit without Power does nothing further.
                if (FailExplosion.Instance != null)
                {
                    FailExplosion.Instance.PlayExplosionEffect(PlayerConfig.Instance.ColorA, PlayerConfig.Instance.ColorB, col.transform.position);
                    // Every end collider is disabled, including this one, so those colliders
                    // report no new contacts that would re-enter this fail path.
                    DisableAllEndColliders();
                    GamePlayManager.Instance.GameOver();
                    PlayerConfig.Instance.RotatorState = RotatorState.Over;
                }
            }
        }

        if (col.gameObject.CompareTag("Star"))
        {
            if (ItemsManager.Instance.IsStretching)
            {
                if (GamePlayManager.Instance.TypeOfScene == SceneType.StoriesMode)
                {
                    GamePlayManager.Instance.StretchingGetStar++;
                    // Star hits in Stories mode call IsAllMissionStoryComplete, while the other
                    // blocks call CheckAllMissionComplete. Its return value is not used.
                    GamePlayManager.Instance.IsAllMissionStoryComplete();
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
                    GamePlayManager.Instance.IsAllMissionStoryComplete();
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
                    GamePlayManager.Instance.IsAllMissionStoryComplete();
                }
                else
                {
                    GamePlayManager.Instance.EndlessSlowCollectStar++;
                    GamePlayManager.Instance.EndlessCheckForUseItemAndCollect();
                }
            }

            if (PlayerPrefsManager.Instance.Power)
            {
                if (GamePlayManager.Instance.TypeOfScene == SceneType.StoriesMode)
                {
                    GamePlayManager.Instance.PowerGetStar++;
                    GamePlayManager.Instance.IsAllMissionStoryComplete();
                }
                else
                {
                    GamePlayManager.Instance.EndlessPowerCollectStar++;
                    GamePlayManager.Instance.EndlessCheckForUseItemAndCollect();
                }
            }

            // The power effect plays on every star hit, even without Power or DestroyStar.
            if (FailExplosion.Instance != null)
            {
                FailExplosion.Instance.PlayPowerEffect(col.transform);
            }

            // A star adds 30 points and 1 star, and the floating label shows the same 30.
            DestroyStar ds = col.gameObject.GetComponent<DestroyStar>();
            if (ds != null)
            {
                PlayerManager.Instance.IncrementScore(30);
                PlayerManager.Instance.IncrementStar(1);
                GamePlayUIManager.Instance.Point3D.SetPositionAndValue(col.transform, 30);
                AudioManager.Instance.PlayStarPickSound();
                ds.DestroyStarObject();
            }
        }

        if (col.gameObject.CompareTag("Skull"))
        {
            if (PlayerPrefsManager.Instance.Power)
            {
                // In Stories mode, this handler is the only one that feeds StretchBreakSkull.
                // Restricting counts skulls only outside Stories mode.
                if (ItemsManager.Instance.IsStretching)
                {
                    if (GamePlayManager.Instance.TypeOfScene == SceneType.StoriesMode)
                    {
                        GamePlayManager.Instance.StretchBreakSkull++;
                        GamePlayManager.Instance.CheckAllMissionComplete();
                    }
                    else
                    {
                        GamePlayManager.Instance.EndlessStretchCollectSkull++;
                        GamePlayManager.Instance.EndlessCheckForUseItemAndCollect();
                    }
                }

                if (ItemsManager.Instance.IsRestrict)
                {
                    if (GamePlayManager.Instance.TypeOfScene != SceneType.StoriesMode)
                    {
                        GamePlayManager.Instance.EndlessRestrictCollectSkull++;
                        GamePlayManager.Instance.EndlessCheckForUseItemAndCollect();
                    }
                }

                if (FailExplosion.Instance != null)
                {
                    FailExplosion.Instance.PlayPowerEffect(col.transform);
                }

                DestroySkull des = col.gameObject.GetComponent<DestroySkull>();
                if (des != null)
                {
                    PlayerManager.Instance.IncrementScore(30);
                    PlayerManager.Instance.IncrementSkull(1);
                    GamePlayUIManager.Instance.Point3D.SetPositionAndValue(col.transform, 30);
                    AudioManager.Instance.PlaySkullPickSound();
                    des.DestroySkullObject();
                }
            }
            else
            {
                // Without Power a skull is fatal and follows the same gated sequence as the enemy
                // case.
                if (FailExplosion.Instance != null)
                {
                    FailExplosion.Instance.PlayExplosionEffect(PlayerConfig.Instance.ColorA, PlayerConfig.Instance.ColorB, col.transform.position);
                    DisableAllEndColliders();
                    GamePlayManager.Instance.GameOver();
                    PlayerConfig.Instance.RotatorState = RotatorState.Over;
                }
            }
        }

        if (col.gameObject.CompareTag("Treasure"))
        {
            // The scene type is read from ShowGameOver here rather than GamePlayManager. Treasure
            // counts only in Stories mode, while the effect, sound and removal happen in every
            // mode and no score is added.
            if (ShowGameOver.Instance.TypeOfScene == SceneType.StoriesMode)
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
            // The collision variants of the helpers take the Collision2D received here.
            PlayerCollisionUtils.PlayerHitIceCollision(col);
        }

        if (col.gameObject.CompareTag("Wood"))
        {
            PlayerCollisionUtils.PlayerHitWoodenBoxCollision(col);
        }
    }

    /// <summary>
    /// Finds each active EndCollision in the scene and disables the Collider2D on its GameObject,
    /// so either handler can shut every end off before GameOver.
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
