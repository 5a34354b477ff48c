using System.Reflection;
using SwipeMenu;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTest
{
    private static T Field<T>(object owner, string name)
    {
        return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
    }

    private static T Load<T>(int scene) where T : Object
    {
        Host.LoadScene(scene);
        Host.Frame();
        return Object.FindObjectOfType<T>();
    }

    [Fact]
    public void RemoveAdsChangesNothingUnpaidAndWhenPaidIsSavedAndReloadsHomeAfterOneSecond()
    {
        var home = Load<HomeScreeenUI>(0);
        var removeAds = Field<Button>(home, "_removeAds");

        removeAds.onClick.Invoke();
        Host.Seconds(1.5f);

        Assert.Equal(new[] { Purchaser.IAP_REMOVE_ADS }, FakeStore.PurchaseRequests);
        Assert.False(PlayerPrefsManager.Instance.GetRemoveAds);
        Assert.False(home == null);
        Assert.True(removeAds.gameObject.activeSelf);
        Assert.Single(Analytics.Events, e => e.Name == "Button_RemoveAds_pressed");

        FakeStore.PayNextPurchases = true;
        removeAds.onClick.Invoke();

        Assert.True(PlayerPrefsManager.Instance.GetRemoveAds);
        Host.Seconds(0.9f);
        Assert.False(home == null);
        Host.Seconds(0.2f);
        Assert.True(home == null);
        var reloaded = Object.FindObjectOfType<HomeScreeenUI>();
        Assert.False(Field<Button>(reloaded, "_removeAds").gameObject.activeSelf);
    }

    [Fact]
    public void StarPackButtonAddsItsStarsOnlyWhenPaidAndUpdatesTheShopText()
    {
        var shop = Load<ShopManager>(4);
        var stars = Field<Text>(shop, "_currentStar");
        var buy800 = Field<Button>(shop, "_buy800Stars");
        Assert.Equal("500", stars.text);

        buy800.onClick.Invoke();
        Assert.Equal(new[] { Purchaser.IAP_STAR_800 }, FakeStore.PurchaseRequests);
        Assert.Equal(500, PlayerPrefsManager.Instance.GetStarData);
        Assert.Equal("500", stars.text);

        FakeStore.PayNextPurchases = true;
        buy800.onClick.Invoke();

        Assert.Equal(1300, PlayerPrefsManager.Instance.GetStarData);
        Assert.Equal("1300", stars.text);
        Assert.Single(Analytics.Events, e => e.Name == "Button_buy_800_stars_success");
    }

    [Fact]
    public void RestorePurchasesReachesTheStore()
    {
        Load<HomeScreeenUI>(0).RestorePurchaseiOs();

        Assert.Equal(1, FakeStore.RestoreRequests);
    }

    [Fact]
    public void ShopTabsColourOnlyThePressedTab()
    {
        var shop = Load<ShopControllerUi>(4);
        var buy = new Color(1f, 0.8f, 0f);
        var character = Field<Text>(shop, "_buttonCharacterTxt");
        var star = Field<Text>(shop, "_buttonStarTxt");
        var item = Field<Text>(shop, "_buttonItemTxt");

        shop.ButtonStarPress();
        Assert.Equal(new[] { Color.white, buy, Color.white }, new[] { character.color, star.color, item.color });

        shop.ButtonItemsPress();
        Assert.Equal(new[] { Color.white, Color.white, buy }, new[] { character.color, star.color, item.color });

        shop.ButtonCharacterPress();
        Assert.Equal(new[] { buy, Color.white, Color.white }, new[] { character.color, star.color, item.color });
    }

    [Fact]
    public void ShowShopFadesInAndTakesTouchesOnlyOnceFullyShown()
    {
        var shop = Load<ShopControllerUi>(4);
        var group = shop.GetComponent<CanvasGroup>();
        Assert.Equal(0f, group.alpha);
        Assert.False(group.blocksRaycasts);

        shop.ShowShop();
        Host.Seconds(0.25f);
        Assert.InRange(group.alpha, 0.3f, 0.7f);
        Assert.False(group.interactable);
        Assert.False(group.blocksRaycasts);

        Host.Seconds(0.35f);
        Assert.Equal(1f, group.alpha);
        Assert.True(group.interactable);
        Assert.True(group.blocksRaycasts);
    }

    [Fact]
    public void ReleasedTouchClicksTheCentredCharacterOnlyWhenOverIt()
    {
        Load<Menu>(4);
        var clicks = new[] { 0, 0 };
        var items = new SubMenuItem[2];
        for (int i = 0; i < 2; i++)
        {
            int index = i;
            items[i] = GameObject.Find("Character" + i).GetComponent<SubMenuItem>();
            items[i].OnClick.AddListener(() => clicks[index]++);
        }
        var camera = Camera.main;

        Host.Tap(camera.WorldToScreenPoint(new Vector3(2.7f, 0f, 0f)));
        Host.Frame();
        Assert.Equal(new[] { 0, 0 }, clicks);

        Host.Tap(camera.WorldToScreenPoint(items[0].transform.position));
        Host.Frame();
        Assert.Equal(new[] { 1, 0 }, clicks);

        Host.Frame(3);
        Assert.Equal(new[] { 1, 0 }, clicks);
    }
}
