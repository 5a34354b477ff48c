using UnityEngine;
using UnityEngine.UI;

public class ShopManager : MonoBehaviour
{
    [SerializeField]
    private Text _currentStar;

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

    private void Start()
    {
        UpdateCurrentStar(PlayerPrefsManager.Instance.GetStarData);
    }

    public void UpdateCurrentStar(int star)
    {
        _currentStar.text = star.ToString();
    }
}
