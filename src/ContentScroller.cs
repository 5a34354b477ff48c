/*
 * Sizes a scroll view's content and its first child to fit a number of grid rows. Half a second
 * after Start, it sets the vertical scrollbar value to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class ContentScroller : MonoBehaviour
{
    public float CellSize;
    public float Spacing;
    public int NumberOfRow;
    
    
    private RectTransform _content;
    private RectTransform _container;

    [SerializeField]
    private Scrollbar _verticalScrollbar;

    private void Start()
    {
        _content = GetComponent<RectTransform>();
        // This object needs at least one child, and the first child is taken as the container.
        _container = _content.transform.GetChild(0).GetComponent<RectTransform>();
        
        SetupHeight();
        // Invoke looks the method up by its name string, so renaming SetupVerticalScrollbar
        // silently breaks this delayed call.
        Invoke("SetupVerticalScrollbar",0.5f);
    }

    private void SetupVerticalScrollbar()
    {
        _verticalScrollbar.value = 1;
    }

    private void SetupHeight()
    {
        // Example: CellSize 200, Spacing 20 and NumberOfRow 5 give 200*5 + 20*5*2.2 = 1000 + 220 =
        // 1220.
        float height = CellSize * NumberOfRow + Spacing * NumberOfRow * 2.2f;
        _content.sizeDelta = new Vector2(_content.sizeDelta.x, height);
        _content.anchorMin = new Vector2(0.5f, 1);
        _content.anchorMax = new Vector2(0.5f, 1);
        _content.pivot = new Vector2(0.5f, 0.5f);
        
        _container.sizeDelta = new Vector2(_container.sizeDelta.x, height);
        // Half the height, so 1220 gives a y of -610.
        _container.anchoredPosition = new Vector2(0, -height / 2);

    }
    
    private void Update()
    {
     
    }
}
