using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The floating "+points" label shown where a pickup was taken.
/// </summary>
public class Point3DManager : MonoBehaviour
{
    [SerializeField]
    private Text _valueText;

    public void SetPositionAndValue(Transform target, int value)
    {
        transform.position = target.position;
        _valueText.text = "+" + value;
    }
}
