/*
 * Shows a randomly chosen tip from an inspector-editable list each time UpdateTips is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class TipsController : MonoBehaviour
{
    [SerializeField]
    private Text _tipsText;

    /// <summary>
    /// These are only defaults; values saved on a serialized object in the inspector replace them.
    /// </summary>
    [SerializeField]
    private string[] _tips =
    {
        "Tap to swap the pivot dot",
        "Power lets you break skulls",
        "Stretch makes the link longer to reach far dots",
        "Restrict makes the link shorter to slip between dots",
        "Slow gives you time to line up a catch",
        "Stars pay for support items in the shop",
        "Hit an ice cube twice to break it",
        "Wooden boxes may hide a skull or a treasure"
    };

    private static TipsController _instance;
    public static TipsController Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<TipsController>();
            }
            return _instance;
        }
    }

    public void UpdateTips()
    {
        if (_tips == null || _tips.Length == 0)
        {
            return;
        }
        // The integer Random.Range excludes its upper bound, so the index is 0 to Length - 1, and
        // the same tip can come up twice in a row.
        _tipsText.text = _tips[Random.Range(0, _tips.Length)];
    }
}
