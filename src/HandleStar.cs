/*
 * Writes either the stored star total or the stars from the last scene into a text field.
 */
using UnityEngine;
using UnityEngine.UI;

public class HandleStar : MonoBehaviour
{
    [SerializeField]
    private Text _starText;

    public void SetStarDataText()
    {
        _starText.text = PlayerPrefsManager.Instance.GetStarData.ToString();
    }

    public void SetStarTextWhenOver()
    {
        _starText.text = PlayerPrefsManager.Instance.GetLastStarInScene.ToString();
    }
}
