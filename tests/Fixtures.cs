using System.Collections.Generic;
using SwipeMenu;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes the tests load, built as the engine would load them from the scene files. The game round
/// itself comes from the example's Scenes.
/// </summary>
public static class Fixtures
{
    public static void Home()
    {
        Scenes.Managers();
        Host.Fill(new GameObject("HomeUI").AddComponent<HomeScreeenUI>());
        Host.Fill(new GameObject("Audio").AddComponent<AudioUI>());
        Host.Fill(new GameObject("Vibration").AddComponent<VibrationUI>());
        new GameObject("Rate").AddComponent<RateManager>().RateButton = new GameObject("RateButton").AddComponent<Button>();
        new GameObject("SceneOpen").AddComponent<TrackSceneOpen>();
    }

    public static void Round(SceneType type)
    {
        Scenes.ManagersOnce();
        Scenes.Round(type);
    }

    /// <summary>
    /// The endless scene: its mission screen (five mission buttons in each of the easy, medium and hard
    /// groups), then the round, in the scene's order, so the mission screen starts first.
    /// </summary>
    public static void Endless()
    {
        Scenes.ManagersOnce();
        new GameObject("EndlessMissionManager").AddComponent<EndlessMissionManager>();
        var controller = new GameObject("MissionController").AddComponent<MissionController>();
        for (int type = 0; type < 3; type++)
        {
            var group = new List<EndlessMissionElement>();
            for (int number = 1; number <= 5; number++)
            {
                group.Add(MissionElement((MissionType)type, number));
            }
            Host.Set(controller, new[] { "_easyGroup", "_mediumGroup", "_hardGroup" }[type], group);
        }
        Host.Fill(controller);
        Scenes.Round(SceneType.EndlessMode);
    }

    /// <summary>
    /// A mission button named after its number: one star frame per difficulty step, then the name.
    /// </summary>
    private static EndlessMissionElement MissionElement(MissionType type, int number)
    {
        var element = new GameObject(number.ToString(), typeof(Button));
        for (int i = 0; i <= (int)type; i++)
        {
            var frame = new GameObject("StarFrame");
            frame.transform.SetParent(element.transform, false);
            new GameObject("Star", typeof(Image)).transform.SetParent(frame.transform, false);
        }
        new GameObject("Name", typeof(Text)).transform.SetParent(element.transform, false);
        var mission = element.AddComponent<EndlessMissionElement>();
        mission.MissionType = type;
        return mission;
    }

    /// <summary>
    /// The stage map with stages 1 to 4, 20 (the last of its map) and 61.
    /// </summary>
    public static void StageMap()
    {
        Scenes.ManagersOnce();
        new GameObject("ScreenTransition", typeof(Animator)).AddComponent<ScreenTransition>();
        Host.Fill(new GameObject("StageController").AddComponent<StageController>());
        new GameObject("SceneOpen").AddComponent<TrackSceneOpen>();
        var lockPrefab = Host.Prefab("LastStageLock", typeof(Image));
        foreach (int index in new[] { 1, 2, 3, 4, 20, 61 })
        {
            var stage = new GameObject(index.ToString());
            var button = new GameObject("Button", typeof(Button));
            button.transform.SetParent(stage.transform, false);
            new GameObject("Name", typeof(Text)).transform.SetParent(button.transform, false);
            new GameObject("LockFrame").transform.SetParent(button.transform, false);
            var component = stage.AddComponent<Stage>();
            foreach (string star in new[] { "_star1", "_star2", "_star3" })
            {
                var holder = new GameObject(star + "Holder");
                holder.transform.SetParent(stage.transform, false);
                var cup = new GameObject(star);
                cup.transform.SetParent(holder.transform, false);
                Host.Set(component, star, cup);
            }
            Host.Set(component, "_lockForLastStage", lockPrefab);
            Host.Set(component, "_isStage20", index == 20);
        }
    }

    /// <summary>
    /// The shop with its tabs, its three star-pack buttons (given by Host.Fill) and the character swipe menu:
    /// two items, the first at the menu's centre.
    /// </summary>
    public static void Shop()
    {
        Scenes.ManagersOnce();
        var shop = new GameObject("Shop", typeof(CanvasGroup));
        Host.Set(shop.AddComponent<ShopControllerUi>(), "_buyColor", new Color(1f, 0.8f, 0f));
        Host.Fill(shop.GetComponent<ShopControllerUi>());
        Host.Fill(new GameObject("ShopManager").AddComponent<ShopManager>());
        new GameObject("SceneOpen").AddComponent<TrackSceneOpen>();
        var camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 0, -10);
        var menu = new GameObject("CharacterMenu").AddComponent<Menu>();
        for (int i = 0; i < 2; i++)
        {
            var item = new GameObject("Character" + i, typeof(BoxCollider));
            item.transform.SetParent(menu.transform, false);
            item.transform.localPosition = new Vector3(i * 3f, 0, 0);
            item.AddComponent<SubMenuItem>().OwnerMenu = item.AddComponent<MenuItem>();
        }
    }
}
