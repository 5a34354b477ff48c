/*
 * Drives the home screen: the star count, the remove-ads purchase, the settings panel and purchase
 * restore. Awake hides the remove-ads button when ads are already removed, and otherwise wires it
 * to a purchase. Start hides the restore button and the settings panel, then fills in the star
 * count. Opening settings fades the panel's CanvasGroup in before the panel takes input.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HomeScreeenUI : MonoBehaviour
{
    [SerializeField]
    private Text _starData;

    [SerializeField]
    private Button _removeAds;

    [SerializeField]
    private Button _settingButton;

    [SerializeField]
    private Button _restorePurchaseButton;

    [SerializeField]
    private CanvasGroup _settingCanvasGroup;

    private void Awake()
    {
        if (PlayerPrefsManager.Instance.GetRemoveAds)
        {
            _removeAds.gameObject.SetActive(false);
        }
        else
        {
            _removeAds.onClick.AddListener(RemoveAdsPress);
        }
    }

    private void Start()
    {
        _restorePurchaseButton.gameObject.SetActive(false);
        
        _settingButton.onClick.AddListener(OpenSetting);
        // The settings panel starts transparent and ignores clicks until OpenSetting fades it in.
        HideCanvasGroup(_settingCanvasGroup);
        
        if (PlayerPrefsManager.Instance != null)
        {
            SetStarDataText();
        }
    }

    private void RemoveAdsPress()
    {
        // Besides buying, the press is logged through AppsFlyerManager after the purchase call.
        Purchaser.Instance.IapManager.Purchase(Purchaser.IAP_REMOVE_ADS);
        AppsFlyerManager.Instance.LogButtonRemoveAdsPress();
    }

    private void SetStarDataText()
    {
        _starData.text = PlayerPrefsManager.Instance.GetStarData.ToString();
    }
    private void OpenSetting()
    {
        StartCoroutine(CanvasGroupActive(_settingCanvasGroup));
        AppsFlyerManager.Instance.LogButtonSettingPress();
    }
    private IEnumerator CanvasGroupActive(CanvasGroup cg)
    {
        // Alpha rises by 0.1 each frame, so the fade takes about ten frames. Input is only enabled
        // once alpha reaches 1.
        while (cg.alpha < 1)
        {
            yield return new WaitForEndOfFrame();
            cg.alpha += 0.1f;
        }

        cg.interactable = true;
        cg.blocksRaycasts = true;
    }

    private void HideCanvasGroup(CanvasGroup cg)
    {
        cg.alpha = 0;
        cg.interactable = false;
        cg.blocksRaycasts = false;
    }


    /// <summary>
    /// Asks Purchaser's IAP manager to restore earlier purchases. Start hides the restore button.
    /// </summary>
    public void RestorePurchaseiOs()
    {
        Purchaser.Instance.IapManager.RestorePurchases();
    }
}
