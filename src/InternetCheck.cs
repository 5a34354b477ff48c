/*
 * Reports whether the device has any network route, through a lazily found scene instance.
 */
using UnityEngine;

public class InternetCheck : MonoBehaviour
{
    private static InternetCheck _instance;
    public static InternetCheck Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<InternetCheck>();
            }
            return _instance;
        }
    }

    public bool HasInternet()
    {
        // This checks reachability only: a Wi-Fi or carrier network counts as online even if no
        // server can be reached.
        return Application.internetReachability != NetworkReachability.NotReachable;
    }
}
