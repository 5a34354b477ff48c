/*
 * Fades the shop panel in and out through a CanvasGroup on the same object and highlights one of
 * three tab labels. Start hides the panel. ShowShop fades it in over about half a second, then
 * enables input. Each tab press plays a click sound, colours its own label with _buyColor and
 * resets the other two labels to white.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ShopControllerUi : MonoBehaviour
{
   private CanvasGroup _shopCanvasGroup;
   
   [SerializeField]
   private Color _buyColor;
   
   [SerializeField]
   private Text _buttonCharacterTxt;
   [SerializeField]
   private Text _buttonStarTxt;
   [SerializeField]
   private Text _buttonItemTxt;
   
   private void Awake()
   {
      // A CanvasGroup is required on this object, because Start, ShowShop and HideShopDetail all
      // use it.
      _shopCanvasGroup = GetComponent<CanvasGroup>();
   }

   private void Start()
   {
      HideShopDetail();
   }

   private void Update()
   {
      
   }
   
   public void ButtonCharacterPress()
   {
      AudioManager.Instance.PlayButtonClickSound();
      _buttonCharacterTxt.color = _buyColor;
      _buttonStarTxt.color = Color.white;
      _buttonItemTxt.color = Color.white;
   }
   
   public void ButtonItemsPress()
   {
      AudioManager.Instance.PlayButtonClickSound();
      _buttonCharacterTxt.color = Color.white;
      _buttonStarTxt.color = Color.white;
      _buttonItemTxt.color = _buyColor;
   }
   
   public void ButtonStarPress()
   {
      AudioManager.Instance.PlayButtonClickSound();
      _buttonCharacterTxt.color = Color.white;
      _buttonStarTxt.color = _buyColor;
      _buttonItemTxt.color = Color.white;
   }

   public void ShowShop()
   {
      StartCoroutine(AlphaAnimCo());
   }

   private IEnumerator AlphaAnimCo()
   {
      float time = 0;
      while (time < 1f)
      {
         yield return new WaitForEndOfFrame();
         // Doubling deltaTime makes the fade last about 0.5 s. At 60 fps each step adds about
         // 0.033, so alpha reaches 1 after about 30 frames.
         time += Time.deltaTime * 2;
         _shopCanvasGroup.alpha = time;
      }
      _shopCanvasGroup.interactable = true;
      _shopCanvasGroup.blocksRaycasts = true;
      
   }
   
   /// <summary>
   /// Hiding also turns off interaction and raycast blocking, so the invisible panel does not catch
   /// clicks.
   /// </summary>
   public void HideShopDetail()
   {
      _shopCanvasGroup.alpha = 0;
      _shopCanvasGroup.interactable = false;
      _shopCanvasGroup.blocksRaycasts = false;
   }
}
