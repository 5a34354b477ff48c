/*
 * Empty component that declares no members.
 */
using UnityEngine;

public class HomeAnalytics : MonoBehaviour
{
}
