using UnityEngine;
using UnityEngine.UI;

public class HandleStar : MonoBehaviour
{
    [SerializeField]
    private Text _starText;

    public void SetStarDataText()
    {
        // Shows the stored star total.
        int starData = PlayerPrefsManager.Instance.GetStarData;
        _starText.text = starData.ToString();
    }

    public void SetStarTextWhenOver()
    {
        // Shows the stars from the last scene, for the game-over screen.
        int starData = PlayerPrefsManager.Instance.GetLastStarInScene;
        _starText.text = starData.ToString();
    }
}
