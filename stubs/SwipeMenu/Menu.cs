// Stand-in for the SwipeMenu asset's Menu: tells whether an item is the one nearest the menu's
// centre (the Menu object's position).
using UnityEngine;

namespace SwipeMenu
{
    public class Menu : MonoBehaviour
    {
        private static Menu _instance;

        public static Menu Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<Menu>();
                }

                return _instance;
            }
        }

        public bool MenuCentred(MenuItem item)
        {
            if (item == null)
            {
                return false;
            }

            MenuItem[] items = GetComponentsInChildren<MenuItem>();
            if (items.Length == 0)
            {
                items = FindObjectsOfType<MenuItem>();
            }

            Vector3 centre = transform.position;
            MenuItem nearest = null;
            float nearestDistance = float.MaxValue;
            foreach (MenuItem candidate in items)
            {
                float distance = (candidate.transform.position - centre).sqrMagnitude;
                if (distance < nearestDistance)
                {
                    nearestDistance = distance;
                    nearest = candidate;
                }
            }

            return nearest == item;
        }
    }
}
