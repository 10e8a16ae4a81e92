/*
 * Plays Unity's part for the example. Load tears down the current scene, re-registers the prefab
 * builders, builds the requested scene from code and runs its first frame, so the new components
 * get Start before the next command. Frame runs one engine frame and follows any scene change
 * asked for during it by calling Load, which runs a frame of its own, so a chain of requests is
 * followed until a frame asks for none. The builders wire components together by setting their
 * public fields directly.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The host's part of Unity: builds each scene and prefab in code (scenes are not written as
/// files; missing art is a blank placeholder), runs frames and switches scenes when the game asks.
/// </summary>
public static class Scenes
{
    public static void Load(string scene)
    {
        // A request for LoadingScene builds whatever scene Global.loadSceneName names instead.
        if (scene == "LoadingScene")
            scene = Global.loadSceneName;
        Action build = scene == "MenuScene" ? BuildMenu : scene == "GameScene" ? BuildGame : null;
        // An unknown name logs and returns before anything is unloaded, so the current scene stays
        // as it was.
        if (build == null)
        {
            Debug.LogError("no scene " + scene);
            return;
        }
        // Unload first so that the old objects are gone, register prefabs before the new scene's
        // Start code can load them, and build before the frame so that Start runs on the new
        // components.
        EngineHost.UnloadScene();
        RegisterPrefabs();
        build();
        Frame();
    }

    public static void Frame()
    {
        // RunFrame returns the scene asked for through Application.LoadLevel during this frame, or
        // null.
        string next = EngineHost.RunFrame();
        if (next != null)
            Load(next);
    }

    static GameObject Make(string name, GameObject parent = null, string tag = null, string label = null)
    {
        GameObject go = new GameObject(name);
        // With no parent the object stays at the root, and with no tag it keeps its default tag.
        go.transform.parent = parent?.transform;
        go.tag = tag ?? go.tag;
        if (label != null)
            go.AddComponent<UILabel>().text = label;
        return go;
    }

    static GameObject Sprite(string name, GameObject parent, string spriteName)
    {
        GameObject go = Make(name, parent);
        go.AddComponent<UISprite>().spriteName = spriteName;
        return go;
    }

    static ShowStars Stars(GameObject go)
    {
        ShowStars stars = go.AddComponent<ShowStars>();
        // ShowStars.SetStars(n) then shows the first n of these three children.
        stars.stars = new[] { Sprite("star1", go, "star"), Sprite("star2", go, "star"), Sprite("star3", go, "star") };
        return stars;
    }

    static void BuildMenu()
    {
        GameObject audio = Make("AudioManager", tag: "AudioManager");
        audio.AddComponent<AudioSource>();
        audio.AddComponent<AudioManager>();
        Make("UICamera", tag: "UICamera");
        GameObject menu = Make("MenuManager");
        menu.AddComponent<MenuManager>().coinLabel = menu.AddComponent<UILabel>();

        // The page that holds the highest reached level, but no page past the level data.
        int pages = ((Resources.Load("LevelData") as TextAsset).text.Split('\n', StringSplitOptions.RemoveEmptyEntries).Length + 9) / 10;
        // For example, 23 level lines give (23 + 9) / 10 = 3 pages. CurrentLevelNum 15 gives (15 -
        // 1) / 10 + 1 = 2, so bg2 is shown and the buttons are labelled 11 to 20. Level 40 would
        // be capped at page 3.
        int page = Math.Min((GameData.CurrentLevelNum - 1) / 10 + 1, pages);
        GameObject chooser = Sprite("ChooseLevel", null, "bg" + page);
        ChooseLevelHandler levels = chooser.AddComponent<ChooseLevelHandler>();
        levels.spriteBG = chooser.GetComponent<UISprite>();
        // Ten buttons, named b1 to b10, each with its stars and a label holding its level number.
        levels.gameObjects = Enumerable.Range(1, 10).Select(i =>
        {
            GameObject button = Sprite("b" + i, chooser, "pick");
            Stars(button);
            Make("Label", button, label: ((page - 1) * 10 + i).ToString());
            return button;
        }).ToArray();

        GameObject shop = Make("Shop");
        ShopManager shopManager = shop.AddComponent<ShopManager>();
        shop.AddComponent<GoogleIAP>();
        shop.AddComponent<FortumoIAP>();
        shopManager.coinItems = new[] { Make("coin1", shop, label: "300 coins $0.99"), Make("coin2", shop, label: "1000 coins $2.99"), Make("coin3", shop, label: "2500 coins $5.99") };
        // Hats 3 and 5 have money prices, and the other hats cost 100 coins times their number, so
        // hat 2 shows "200 coin". Wings cost that plus 50, so wing 2 shows "250 coin", except wing
        // 5.
        shopManager.hatItems = Items("hat", shop, 5, i => i == 3 ? "$0.99" : i == 5 ? "$1.99" : i * 100 + " coin");
        shopManager.wingItems = Items("wing", shop, 5, i => i == 5 ? "$1.99" : i * 100 + 50 + " coin");
        // With no price function, suits and free items get only their owned mark.
        shopManager.suitItems = Items("suit", shop, 3, null);
        shopManager.freeItems = Items("free", shop, 3, null);
    }

    // Each item has its owned mark "O"; hats and wings also their equipped mark "E" and a price.
    static Transform[] Items(string name, GameObject shop, int count, Func<int, string> price)
    {
        return Enumerable.Range(1, count).Select(i =>
        {
            GameObject item = Make(name + i, shop);
            Make("O", item, label: name + i + " owned");
            if (price != null)
            {
                Make("E", item, label: name + i + " equipped");
                Make("price", item, label: price(i));
            }
            return item.transform;
        }).ToArray();
    }

    static void BuildGame()
    {
        GameObject audio = Make("AudioManager");
        // The game scene's AudioSource starts playing at once, unlike the menu's.
        audio.AddComponent<AudioSource>().Play();
        audio.AddComponent<GameAudioManager>();

        GameObject ui = Make("UICamera", tag: "UICamera");
        ButtonEvent buttons = ui.AddComponent<ButtonEvent>();
        buttons.readyButton = Sprite("ready", ui, "ready");
        buttons.powerBar = Sprite("power", ui, "power").GetComponent<UISprite>();
        buttons.endPanel = Sprite("end", ui, "end");
        Stars(buttons.endPanel);
        // The panel stays hidden until ButtonEvent.GameEndUIEnable shows it with the level's
        // stars.
        buttons.endPanel.SetActive(false);

        Make("Main Camera", tag: "MainCamera");
        GameObject player = Make("Player", tag: "Player");
        player.AddComponent<Player>();
        player.AddComponent<ControllerSkills>();

        GameObject game = Make("GameManager");
        GameManager manager = game.AddComponent<GameManager>();
        game.AddComponent<AdMob>();
        game.AddComponent<SocialTwitter>();
        manager.levelNumLabel = Make("level", game, label: "").GetComponent<UILabel>();
        manager.distanceLabel = Make("distance", game, label: "").GetComponent<UILabel>();
        manager.eggLabel = Make("eggs", game, label: "").GetComponent<UILabel>();
        manager.coinLabel = Make("coins", game, label: "").GetComponent<UILabel>();

        GameObject tips = Make("TeachTips", tag: "TeachTips");
        Make("Teach", tips).AddComponent<UITexture>().gameObject.SetActive(false);
        Make("Mask", tips).SetActive(false);
    }

    static void RegisterPrefabs()
    {
        // This runs on every Load, and registering the same path again replaces its builder.
        // Resources.Load runs the builder and takes the objects it made out of the scene until
        // they are instantiated.
        EngineHost.RegisterPrefab("GameReadySprites/GamePay", () =>
        {
            GameObject dialog = Make("GamePay", label: "Pay by SMS or VISA");
            GamePay pay = dialog.AddComponent<GamePay>();
            pay.objClose = Make("close", dialog, label: "close");
            pay.objSMSPay = Make("sms", dialog, label: "SMS");
            pay.objVisaPay = Make("visa", dialog, label: "VISA");
            return dialog;
        });
        EngineHost.RegisterPrefab("GameReadySprites/Tooltip", () => Make("Tooltip", label: ""));
        // A space platform has a child for each skill type that GameManager.GenerateSpace sends it.
        foreach ((string name, string skills) in new[] { ("SPCandy", "CAD DP"), ("SPGold", "GD"), ("SPProps", "BG FT WM JG MC MN PT FH"), ("SPFence", "ICE MRP MRR SNK CLP THO") })
        {
            // Each pass captures its own name and skills, so every builder makes its own platform
            // type.
            EngineHost.RegisterPrefab("SpacePlatform/" + name, () =>
            {
                GameObject platform = Make(name);
                platform.AddComponent<SpacePlatform>();
                // "GD" makes one child and "CAD DP" makes two.
                foreach (string skill in skills.Split(' '))
                    Make(skill, platform);
                return platform;
            });
        }
    }
}
