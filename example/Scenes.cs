// The host's part: what the engine reads from the scene files. Builds the persistent managers and the game
// round (story scene 1, or the shared part of the endless scene 2) with the game's real classes, and wires
// their serialized fields. The example plays it; the tests reuse it.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Used both as dot B's start offset above dot A and as the config's _distance, so the link
    /// begins at its set length of 2 units.
    /// </summary>
    public const float Distance = 2f;

    /// <summary>
    /// The managers object of the home scene: it keeps itself across scene loads.
    /// </summary>
    public static GameObject Managers()
    {
        // ManagersInitializer sits on the root so that ManagersOnce can tell whether this set
        // already exists; each other manager is a child object named after its type.
        var root = new GameObject("Managers");
        root.AddComponent<ManagersInitializer>();
        Child<PlayerPrefsManager>(root.transform, "PlayerPrefsManager");
        var audio = Child<AudioManager>(root.transform, "AudioManager");
        // Every sound field gets a distinct named clip.
        audio.BackgroundMenu = new AudioClip("menu");
        audio.BackgroundGameplay = new AudioClip("gameplay");
        audio.CoinPickSound = new AudioClip("coin");
        audio.StarPickSound = new AudioClip("star");
        audio.StarSpawnSound = new AudioClip("star spawn");
        audio.SkullPickSound = new AudioClip("skull");
        audio.FailedSound = new AudioClip("failed");
        audio.ButtonClickSound = new AudioClip("click");
        audio.SwipeSound = new AudioClip("swipe");
        audio.StoneSound = new AudioClip("stone");
        Child<AppsFlyerManager>(root.transform, "AppsFlyerManager");
        Child<Purchaser>(root.transform, "Purchaser");
        Child<StageManager>(root.transform, "StageManager");
        Child<InternetCheck>(root.transform, "InternetCheck");
        Child<AdsMediation>(root.transform, "AdsMediation");
        // Every ad component is put into its test setting; for AdmobManager that means the test ad
        // units and a test device in each request.
        Child<RewardAdsUnity>(root.transform, "RewardAdsUnity").TestMode = true;
        Child<InterstitialAdsUnity>(root.transform, "InterstitialAdsUnity").TestMode = true;
        Child<FBRewardVideo>(root.transform, "FBRewardVideo").Testing = true;
        Child<FBInterstitial>(root.transform, "FBInterstitial").Testing = true;
        Child<ApplovinListener>(root.transform, "ApplovinListener").TestMode = true;
        Child<AdmobManager>(root.transform, "AdmobManager").TestMode = true;
        return root;
    }

    /// <summary>
    /// Builds the managers only when none are kept from an earlier scene, as when the game is started
    /// from the home scene.
    /// </summary>
    public static void ManagersOnce()
    {
        // Reloading the round scene therefore keeps one set of managers instead of adding another
        // beside the kept one.
        if (UnityEngine.Object.FindObjectOfType<ManagersInitializer>() == null)
        {
            Managers();
        }
    }

    /// <summary>
    /// A round: camera, the two dots and their link, the managers of play, the spawners, the item
    /// buttons, the pause menu and the end-of-round screens.
    /// </summary>
    public static GameObject Round(SceneType type)
    {
        var camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        // The MainCamera tag lets Camera.main find it; an orthographic size of 5 shows 10 world
        // units from bottom to top edge, and the camera sits at z -10 in front of sprites at z 0.
        camera.AddComponent<Camera>().orthographicSize = 5f;
        camera.AddComponent<CameraShake>();
        camera.transform.position = new Vector3(0, 0, -10);

        var background = new GameObject("Background", typeof(SpriteRenderer));
        var back = background.AddComponent<Background>();
        back.TypeOfScene = type;
        // Six background sprites; the same scene type is set here as on the gameplay manager and
        // the game-over screens.
        back.Backgrounds = Sprites(6);

        var player = Player();
        var rotator = player.GetComponent<PlayerRotator>();

        var gameplay = new GameObject("GamePlay");
        var manager = gameplay.AddComponent<GamePlayManager>();
        manager.TypeOfScene = type;
        // The gameplay manager gets the player's rotator through its private serialized field,
        // written by name with Host.Set.
        Host.Set(manager, "_playerRotator", rotator);
        // The GamePlay object ends up carrying GamePlayManager, ShowGameOver and
        // GamePlayUIManager; the manager itself is filled last, after the screens and the UI
        // manager exist.
        var gameOver = GameOverScreens(gameplay, type);
        var ui = Host.Fill(gameplay.AddComponent<GamePlayUIManager>());
        ui.Point3D = Host.Fill(new GameObject("Point3D").AddComponent<Point3DManager>());
        Host.Fill(manager);

        Items();
        Pause();
        // The input manager's ripple is a bare object with an Animator.
        Host.Set(new GameObject("Input").AddComponent<InputManager>(), "_ripple", new GameObject("Ripple", typeof(Animator)));
        new GameObject("TimeManager").AddComponent<TimeManager>();
        Spawners();

        // The two explosion prefabs carry a SpriteRenderer because FailExplosion looks one up to
        // tint each with a player colour.
        var explosion = new GameObject("FailExplosion").AddComponent<FailExplosion>();
        Host.Set(explosion, "_powerEffect", Host.Prefab("PowerEffect", typeof(ParticleSystem)));
        Host.Set(explosion, "_explosionA", Host.Prefab("ExplosionA", typeof(SpriteRenderer)));
        Host.Set(explosion, "_explosionB", Host.Prefab("ExplosionB", typeof(SpriteRenderer)));
        Host.Fill(new GameObject("Tips").AddComponent<TipsController>());
        Host.Fill(new GameObject("SkullCaution").AddComponent<SkullCaution>());
        return gameplay;
    }

    private static GameObject Player()
    {
        var player = new GameObject("Player");
        player.tag = "Player";
        var config = player.AddComponent<PlayerConfig>();
        // A sits at the player's origin and B two units straight above it.
        var a = Dot(player.transform, "A", Vector3.zero);
        var b = Dot(player.transform, "B", new Vector3(0, Distance, 0));
        var link = new GameObject("Link", typeof(LineRenderer));
        link.transform.SetParent(player.transform, false);
        // The link is a trigger edge collider handled by ConnectorCollision.
        link.AddComponent<EdgeCollider2D>().isTrigger = true;
        link.AddComponent<ConnectorCollision>();

        Host.Set(config, "_distance", Distance);
        // One speed per period, rising from 2 to 4 in steps of 0.5.
        Host.Set(config, "_speedPeriod1Period1", 2f);
        Host.Set(config, "_speedPeriod1Period2", 2.5f);
        Host.Set(config, "_speedPeriod1Period3", 3f);
        Host.Set(config, "_speedPeriod1Period4", 3.5f);
        Host.Set(config, "_speedPeriod1Period5", 4f);
        // The config holds the dots' SpriteRenderers, which Dot returns, and four skins for each
        // dot.
        Host.Set(config, "_spriteA", a);
        Host.Set(config, "_spriteB", b);
        Host.Set(config, "_colorA", new Color(1f, 0.3f, 0.3f));
        Host.Set(config, "_colorB", new Color(0.3f, 0.6f, 1f));
        config.spriteASkins = Sprites(4);
        config.spriteBSkins = Sprites(4);

        player.AddComponent<PlayerManager>();
        // PlayerRotator and PlayerCollider are wired with effects from prefabs; the collider also
        // gets both dot transforms, and its power effects are the prefabs' ParticleSystem
        // components.
        Host.Set(player.AddComponent<PlayerRotator>(), "_successFx", Host.Prefab("SuccessFx", typeof(ParticleSystem)));
        var collider = player.AddComponent<PlayerCollider>();
        Host.Set(collider, "_pointA", a.transform);
        Host.Set(collider, "_pointB", b.transform);
        Host.Set(collider, "_aPowerFx", Host.Prefab("PowerFxA", typeof(ParticleSystem)).GetComponent<ParticleSystem>());
        Host.Set(collider, "_bPowerFx", Host.Prefab("PowerFxB", typeof(ParticleSystem)).GetComponent<ParticleSystem>());
        return player;
    }

    private static SpriteRenderer Dot(Transform parent, string name, Vector3 localPosition)
    {
        // Each dot carries a SpriteRenderer and a TrailRenderer, shares the Player tag with its
        // parent, and has a collider of radius 0.3, a body with no gravity and EndCollision.
        var dot = new GameObject(name, typeof(SpriteRenderer), typeof(TrailRenderer));
        dot.tag = "Player";
        dot.transform.SetParent(parent, false);
        dot.transform.localPosition = localPosition;
        dot.AddComponent<CircleCollider2D>().radius = 0.3f;
        dot.AddComponent<Rigidbody2D>().gravityScale = 0f;
        dot.AddComponent<EndCollision>();
        return dot.GetComponent<SpriteRenderer>();
    }

    private static ShowGameOver GameOverScreens(GameObject gameplay, SceneType type)
    {
        var screens = gameplay.AddComponent<ShowGameOver>();
        screens.TypeOfScene = type;
        Host.Set(screens, "_timer", 5f);
        Host.Set(screens, "_deathCountForAds", 3);
        // The get-item group's children are Title, Back and Item in that order, so Item is child
        // 2; GetItem gets four sprites.
        var getItemGroup = new GameObject("GetItemGroup").AddComponent<CanvasGroup>();
        new GameObject("Title").transform.SetParent(getItemGroup.transform, false);
        new GameObject("Back").transform.SetParent(getItemGroup.transform, false);
        var getItem = new GameObject("Item", typeof(Image));
        getItem.transform.SetParent(getItemGroup.transform, false);
        Host.Set(getItem.AddComponent<GetItem>(), "_items", Sprites(4));
        Host.Set(screens, "_getItemGroup", getItemGroup);
        // Only the button is handed to the screens; the panel is just its parent.
        var continuePanel = new GameObject("ContinuePanel");
        var continueButton = new GameObject("Continue").AddComponent<Button>();
        continueButton.transform.SetParent(continuePanel.transform, false);
        Host.Set(screens, "_continueButton", continueButton);
        // Each score and star display is its own filled object; the two HandleStar objects go to
        // separate fields.
        Host.Set(screens, "_highScoreCount", Host.Fill(new GameObject("HighScore").AddComponent<HighScoreCount>()));
        Host.Set(screens, "_handleScore", Host.Fill(new GameObject("Score").AddComponent<HandleScore>()));
        Host.Set(screens, "_handleStarOver", Host.Fill(new GameObject("StarOver").AddComponent<HandleStar>()));
        Host.Set(screens, "_handleStarClaim", Host.Fill(new GameObject("StarClaim").AddComponent<HandleStar>()));
        // Three lists of three rows each, added before Host.Fill runs on the screens.
        screens.Missions.AddRange(MissionRows("Mission"));
        screens.MissionsSuccess.AddRange(MissionRows("MissionSuccess"));
        screens.MissionDetails.AddRange(MissionRows("MissionDetail"));
        Host.Fill(screens);
        return screens;
    }

    /// <summary>
    /// Three mission rows: child 0 holds the tick, child 1 the sentence.
    /// </summary>
    public static List<Transform> MissionRows(string name)
    {
        var rows = new List<Transform>();
        // Rows are named with the index appended, for example Mission0, Mission1 and Mission2 for
        // the name Mission.
        for (int i = 0; i < 3; i++)
        {
            var row = new GameObject(name + i);
            var tickFrame = new GameObject("TickFrame");
            // Parenting order sets the child indexes: TickFrame, holding Tick, is added first and
            // Content with its Text second.
            tickFrame.transform.SetParent(row.transform, false);
            new GameObject("Tick").transform.SetParent(tickFrame.transform, false);
            new GameObject("Content", typeof(Text)).transform.SetParent(row.transform, false);
            rows.Add(row.transform);
        }
        return rows;
    }

    private static void Items()
    {
        // Each of the four items gets a counter Text with an Animator, a fill Image and a button,
        // then the shared constants follow.
        var items = new GameObject("Items").AddComponent<ItemsManager>();
        items.StretchValue = Counter("StretchValue");
        items.RestrictValue = Counter("RestrictValue");
        items.PowerValue = Counter("PowerValue");
        items.SlowValue = Counter("SlowValue");
        items.StretchImg = Fill("StretchImg");
        items.RestrictImg = Fill("RestrictImg");
        items.PowerImg = Fill("PowerImg");
        items.SlowImg = Fill("SlowImg");
        Host.Set(items, "_stretchButton", ItemButton("StretchButton"));
        Host.Set(items, "_restrictButton", ItemButton("RestrictButton"));
        Host.Set(items, "_powerButton", ItemButton("PowerButton"));
        Host.Set(items, "_slowButton", ItemButton("SlowButton"));
        Host.Set(items, "_stretchConst", 2.5f);
        Host.Set(items, "_restrictConst", 1.5f);
        Host.Set(items, "_timeToStretch", 5f);
        Host.Set(items, "_slowTimeScale", 0.5f);
        Host.Set(items, "_activeColor", Color.white);
        Host.Set(items, "_deactiveColor", new Color(0.5f, 0.5f, 0.5f));
        Host.Fill(items);
    }

    private static Text Counter(string name)
    {
        // The Animator sits on the same object as the counter Text.
        var text = new GameObject(name).AddComponent<Text>();
        text.gameObject.AddComponent<Animator>();
        return text;
    }

    /// <summary>
    /// An item's cooldown fill: an Image with a Button, inside a container Image.
    /// </summary>
    private static Image Fill(string name)
    {
        var container = new GameObject(name + "Container").AddComponent<Image>();
        // The returned Image is the inner fill, not the container, and it carries the Button.
        var fill = new GameObject(name).AddComponent<Image>();
        fill.gameObject.AddComponent<Button>();
        fill.transform.SetParent(container.transform, false);
        return fill;
    }

    /// <summary>
    /// An item button: child 0 its icon, child 1 its price badge.
    /// </summary>
    private static Button ItemButton(string name)
    {
        var button = new GameObject(name).AddComponent<Button>();
        // Icon is added before Price, which gives them child indexes 0 and 1.
        new GameObject("Icon").transform.SetParent(button.transform, false);
        new GameObject("Price").transform.SetParent(button.transform, false);
        return button;
    }

    private static void Pause()
    {
        Host.Fill(new GameObject("Pause").AddComponent<PauseManager>());
    }

    private static void Spawners()
    {
        // Intervals grow from 1.5 for enemies to 15 for wooden boxes; each prefab's tag is the
        // first argument.
        Spawner<EnemySpawner>("Enemy", 1.5f, typeof(EnemyCoinDestroy));
        Spawner<StarSpawner>("Star", 4f, typeof(Star), typeof(DestroyStar));
        Spawner<SkullSpawner>("Skull", 6f, typeof(Animator), typeof(Skull), typeof(DestroySkull));
        Spawner<TreasureSpawner>("Treasure", 10f, typeof(DestroyTreasure));
        // Spawner returns the prefab, so the IceCube wiring here targets the ice prefab: its own
        // SpriteRenderer, a cracked sprite and a separate star prefab made by Pickup.
        var ice = Spawner<IceSpawner>("Ice", 12f, typeof(SpriteRenderer), typeof(IceCube));
        var iceCube = ice.GetComponent<IceCube>();
        Host.Set(iceCube, "_spriteRenderer", ice.GetComponent<SpriteRenderer>());
        Host.Set(iceCube, "_iceSecond", new Sprite("ice cracked"));
        Host.Set(iceCube, "_starPrefab", Pickup("Star", typeof(Star), typeof(DestroyStar)));
        // The wooden box prefab gets only the Pickup basics, plus a child tagged Skull.
        var box = Spawner<WoodenBoxSpawner>("Wood", 15f);
        var hidden = new GameObject("Skull");
        hidden.tag = "Skull";
        hidden.transform.SetParent(box.transform, false);
    }

    private static GameObject Spawner<T>(string tag, float interval, params Type[] components) where T : Spawner
    {
        // The spawner object is named after its type, for example EnemySpawner.
        var spawner = new GameObject(typeof(T).Name).AddComponent<T>();
        var prefab = Pickup(tag, components);
        Host.Set(spawner, "_prefab", prefab);
        Host.Set(spawner, "_interval", interval);
        // Returns the prefab rather than the spawner; Spawners adds to the ice and box prefabs
        // through it.
        return prefab;
    }

    /// <summary>
    /// A pickup prefab: tagged, with a circle collider and a body that does not fall until told to.
    /// Stars and skulls live for their period's time.
    /// </summary>
    public static GameObject Pickup(string tag, params Type[] components)
    {
        var prefab = Host.Prefab(tag, components);
        prefab.tag = tag;
        prefab.AddComponent<CircleCollider2D>().radius = 0.25f;
        prefab.AddComponent<Rigidbody2D>().gravityScale = 0f;
        // All five alive-time fields are set to 8 on a Star or Skull component; for prefabs with
        // neither, such as the enemy or ice prefab, the loop sets nothing.
        foreach (string field in new[] { "_aliveTime1", "_aliveTime2", "_aliveTime3", "_aliveTime4", "_aliveTime5" })
        {
            if (prefab.GetComponent<Star>() != null)
            {
                Host.Set(prefab.GetComponent<Star>(), field, 8f);
            }
            if (prefab.GetComponent<Skull>() != null)
            {
                Host.Set(prefab.GetComponent<Skull>(), field, 8f);
            }
        }
        return prefab;
    }

    public static T Child<T>(Transform parent, string name) where T : Component
    {
        var go = new GameObject(name);
        // Passing false keeps the child's local transform values instead of preserving its world
        // position.
        go.transform.SetParent(parent, false);
        return go.AddComponent<T>();
    }

    public static Sprite[] Sprites(int count)
    {
        var sprites = new Sprite[count];
        for (int i = 0; i < count; i++)
        {
            // Sprites are named sprite0 up to sprite(count - 1); a count of 0 gives an empty
            // array.
            sprites[i] = new Sprite("sprite" + i);
        }
        return sprites;
    }
}
