/*
 * Picks a random item sprite for the Image on this object and grants the matching item through
 * PlayerPrefsManager. ChangeImageAndRepeat shows a new random sprite every frame until its timer
 * runs out, then calls GetItemRandom for the final pick.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GetItem : MonoBehaviour
{
    [SerializeField]
    private Sprite[] _items;
    
    private Image _image;
    /// <summary>
    /// These are the seconds left for the flicker in ChangeImageAndRepeat. The coroutine only
    /// counts this value down.
    /// </summary>
    private float _timeToRepeat = 2.4f;

    private void Awake()
    {
        _image = GetComponent<Image>();
    }

    private void Start()
    {
        
    }
    
    private void Update()
    {
      
    }

    public void StartItem()
    {
    }

    private IEnumerator ChangeImageAndRepeat()
    {
        while (_timeToRepeat >= 0)
        {
            yield return new WaitForEndOfFrame();
            _timeToRepeat -= Time.deltaTime;
            int index = Random.Range(0, 4);
            _image.sprite = _items[index];
        }
        
        GetItemRandom();
    }

    public void GetItemRandom()
    {
        // The index runs from 0 to 3 because the upper bound is exclusive, so _items needs at
        // least four sprites. The switch maps each index to one item type.
        int index = Random.Range(0, 4);
        _image.sprite = _items[index];
        switch (index)
        {
            case 0:
                PlayerPrefsManager.Instance.AddStretch();
                break;
            case 1:
                PlayerPrefsManager.Instance.AddRestrict();
                break;
            case 2:
                PlayerPrefsManager.Instance.AddPower();
                break;
            case 3:
                PlayerPrefsManager.Instance.AddSlow();
                break;
        }
    }
}
