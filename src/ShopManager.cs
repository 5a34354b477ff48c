/*
 * Shows the player's star count and wires three buttons to star-pack purchases through Purchaser's
 * IAPManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopManager : MonoBehaviour
{
    [SerializeField]
    private Text _currentStar;

    [SerializeField]
    private Button _buy400Stars;

    [SerializeField]
    private Button _buy800Stars;

    [SerializeField]
    private Button _buy1800Stars;

    private static ShopManager _instance;
    public static ShopManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<ShopManager>();
            }

            return _instance;
        }
    }

    private void Awake()
    {
        // Purchaser.Instance is resolved when the button is clicked, not in Awake, so it only has
        // to exist by the first click.
        _buy400Stars.onClick.AddListener(() => Purchaser.Instance.IapManager.Purchase(Purchaser.IAP_STAR_400));
        _buy800Stars.onClick.AddListener(() => Purchaser.Instance.IapManager.Purchase(Purchaser.IAP_STAR_800));
        _buy1800Stars.onClick.AddListener(() => Purchaser.Instance.IapManager.Purchase(Purchaser.IAP_STAR_1800));
    }

    private void Start()
    {
        // The count is read once here; later changes show only when UpdateCurrentStar is called
        // again.
        UpdateCurrentStar(PlayerPrefsManager.Instance.GetStarData);
    }

    public void UpdateCurrentStar(int star)
    {
        _currentStar.text = star.ToString();
    }
}
