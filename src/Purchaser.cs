/*
 * Registers four in-app products with an IAPManager in Awake and grants their rewards when the
 * manager reports a successful purchase. Remove-ads is recorded in player prefs, and the active
 * scene is reloaded after one second. Each star pack adds its amount to the stored star total,
 * refreshes the shop's display when a shop exists, and logs the purchase with the AppsFlyer
 * manager. The success handler is subscribed in Awake and removed in OnDestroy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;

/// <summary>
/// Pairs a store product id with its product type; InitializeIap builds the list handed to
/// IAPManager.
/// </summary>
public class IAPProduct
{
    public string productId;
    public ProductType type;

    public IAPProduct(string productId, ProductType type)
    {
        this.productId = productId;
        this.type = type;
    }
}

public class Purchaser : MonoBehaviour
{
    [HideInInspector] public IAPManager IapManager;

    public static readonly string IAP_STAR_400 = "com.prinetor.400stars";
    public static readonly string IAP_STAR_800 = "com.prinetor.800stars";
    public static readonly string IAP_STAR_1800 = "com.prinetor.1800stars";
    public static readonly string IAP_REMOVE_ADS = "com.prinetor.removeads";


    private static Purchaser _instance;
    public static Purchaser Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<Purchaser>();
            }

            return _instance;
        }
    }

    private void Awake()
    {
        // The handler is attached right after the manager is built, so success reports raised from
        // then on reach PurchaseSuccess.
        IapManager = InitializeIap();
        IapManager.HandleSuccessPurchase += PurchaseSuccess;
    }

    IAPManager InitializeIap()
    {
        var products = new List<IAPProduct>();

        products.Add(new IAPProduct(IAP_STAR_400, ProductType.NonConsumable));
        products.Add(new IAPProduct(IAP_STAR_800, ProductType.NonConsumable));
        products.Add(new IAPProduct(IAP_STAR_1800, ProductType.NonConsumable));
        products.Add(new IAPProduct(IAP_REMOVE_ADS, ProductType.Consumable));


        return new IAPManager(products);
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// The id checks are independent, so an id matching none of the four constants grants nothing.
    /// </summary>
    void PurchaseSuccess(Product product)
    {
        if (product.definition.id == IAP_REMOVE_ADS)
        {
            PlayerPrefsManager.Instance.SetRemoveAdsBought();
            StartCoroutine(DelayReloadScene());
        }

        if (product.definition.id == IAP_STAR_400)
        {
            PlayerPrefsManager.Instance.AddAmountStarToData(400);
            // When no ShopManager exists the stars are still saved; only the display refresh is
            // skipped.
            if (ShopManager.Instance != null)
            {
                ShopManager.Instance.UpdateCurrentStar(PlayerPrefsManager.Instance.GetStarData);
            }

            AppsFlyerManager.Instance.LogBuy400StarsSuccess();
        }

        if (product.definition.id == IAP_STAR_800)
        {
            PlayerPrefsManager.Instance.AddAmountStarToData(800);
            if (ShopManager.Instance != null)
            {
                ShopManager.Instance.UpdateCurrentStar(PlayerPrefsManager.Instance.GetStarData);
            }

            AppsFlyerManager.Instance.LogBuy800StarsSuccess();
        }

        if (product.definition.id == IAP_STAR_1800)
        {
            PlayerPrefsManager.Instance.AddAmountStarToData(1800);
            if (ShopManager.Instance != null)
            {
                ShopManager.Instance.UpdateCurrentStar(PlayerPrefsManager.Instance.GetStarData);
            }

            AppsFlyerManager.Instance.LogBuy1800StarsSuccess();
        }



    }

    IEnumerator DelayReloadScene()
    {
        // The scene restarts only after the remove-ads flag has already been saved.
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    private void OnDestroy()
    {
        IapManager.HandleSuccessPurchase -= PurchaseSuccess;
    }
}
