using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What happens when the player's link (trigger) or ends (collision) hit an ice cube or a wooden
/// box.
/// </summary>
public static class PlayerCollisionUtils
{
    public static void PlayerHitIceTrigger(Collider2D col)
    {
        HitIce(col.gameObject);
    }

    public static void PlayerHitIceCollision(Collision2D col)
    {
        HitIce(col.gameObject);
    }

    public static void PlayerHitWoodenBoxTrigger(Collider2D col)
    {
        BreakWoodenBox(col.gameObject);
    }

    public static void PlayerHitWoodenBoxCollision(Collision2D col)
    {
        BreakWoodenBox(col.gameObject);
    }

    private static void HitIce(GameObject ice)
    {
        IceCube iceCube = ice.GetComponent<IceCube>();
        if (iceCube != null)
        {
            iceCube.Damage();
        }
    }

    /// <summary>
    /// Counts the break for the power and restrict goals, releases what the box held (a child
    /// tagged Skull or Treasure) into the field at its place, then removes the box. A box already
    /// broken in this frame is not counted again.
    /// </summary>
    private static void BreakWoodenBox(GameObject box)
    {
        if (!box.activeSelf)
        {
            return;
        }

        if (PlayerPrefsManager.Instance.Power)
        {
            PlayerPrefsManager.Instance.IncreasePowerCollectWooden();
        }

        if (ItemsManager.Instance.IsRestrict)
        {
            PlayerPrefsManager.Instance.IncreaseRestrictCollectWooden();
        }

        List<Transform> held = new List<Transform>();
        for (int i = 0; i < box.transform.childCount; i++)
        {
            Transform child = box.transform.GetChild(i);
            if (child.gameObject.CompareTag("Skull") || child.gameObject.CompareTag("Treasure"))
            {
                held.Add(child);
            }
        }

        foreach (Transform item in held)
        {
            Vector3 position = item.position;
            item.SetParent(null);
            item.position = position;
            item.gameObject.SetActive(true);

            if (item.gameObject.CompareTag("Skull"))
            {
                PlayerPrefsManager.Instance.IncreaseFindSkullFromBox();
            }
            else if (ItemsManager.Instance.IsStretching)
            {
                PlayerPrefsManager.Instance.IncreaseStretchBreakBoxFindTreasure();
            }
        }

        GamePlayManager.Instance.IncrementWoodenBox(1);
        box.SetActive(false);
        Object.Destroy(box);
    }
}
