// Stand-in for the SwipeMenu asset's MenuItem: one item of the swipe menu, placed by its transform.
using UnityEngine;

namespace SwipeMenu
{
    public class MenuItem : MonoBehaviour
    {
    }
}
