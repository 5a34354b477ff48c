using UnityEngine;
using UnityEngine.UI;

public class RateManager : MonoBehaviour
{
    string _appLink = string.Empty;
    public Button RateButton;
    // Start is called before the first frame update
    void Start()
    {
        RateButton.onClick.AddListener(OnRate);
    }
    void GetAppLink()
    {
        _appLink = "https://play.google.com/store/apps/details?id=com.example.spinner";
    }
    void OnRate()
    {
        GetAppLink();
        AudioManager.Instance.PlayButtonClickSound();
        // Tracking is skipped when that manager is absent, but the store page still opens.
        if (AppsFlyerManager.Instance != null)
        {
            AppsFlyerManager.Instance.TrackRateGame();
        }
        Application.OpenURL(_appLink);
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
