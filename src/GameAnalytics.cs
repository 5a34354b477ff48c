using Facebook.Unity;
using UnityEngine;

public class GameAnalytics : MonoBehaviour
{
}
