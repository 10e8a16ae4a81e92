/*
 * Checks whole game features end to end. Each fact sets saved progress through GameData or Global
 * and loads MenuScene or GameScene with Scenes.Load. It then drives the scene with Click,
 * SendMessage and Frames, and reads the outcome back through Text, Sprite, Stars, Shown and
 * Logged. All of this goes through shared static state: GameData, Global, Game and the stub's
 * scene list. The facts therefore expect to start from default values; MoneyPurchases, for
 * example, expects HatStatus "00000" before it buys anything.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>One test a job of shared/JOBS.md, run as the example host runs the game.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void ChooserOpensOnThePageOfTheHighestLevelWithSavedStars()
    {
        GameData.CurrentLevelNum = 13;
        // Each level gets one digit. The 11th and 12th digits, 2 and 1, are the stars of levels 11
        // and 12, which b1 and b2 show.
        GameData.LevelScore = "333333333321";
        Scenes.Load("MenuScene");
        // Level 13 lies on the second page of ten (levels 11 to 20), hence bg2. Its button b3 is
        // the one still to play, and b4 onward are locked.
        Assert.Equal("bg2", Sprite("ChooseLevel"));
        Assert.Equal(2, Stars("b1"));
        Assert.Equal(1, Stars("b2"));
        Assert.Equal(("pick", 0), (Sprite("b3"), Stars("b3")));
        Assert.Equal(("lock", false), (Sprite("b4"), Shown("b4", "Label")));
    }

    [Fact]
    public void PickingAnOpenLevelOpensItAndALockedOneOnlyLogs()
    {
        GameData.CurrentLevelNum = 13;
        Scenes.Load("MenuScene");
        // b4 is level 14, above the highest open level 13. The click only logs, and the chooser
        // stays up.
        Click("b4");
        Assert.Equal(1, Logged("LUCK"));
        Assert.NotNull(Find("ChooseLevel"));
        // b3 on page two is level 13. The level text reads page then button, "2 - 3"; the same
        // pattern gives "1 - 2" for level 2.
        Click("b3");
        Assert.Equal(13, Global.currentLevelNum);
        Assert.Equal("level 2 - 3", Text("level"));
    }

    [Fact]
    public void LevelBuildsItsPlatformsAndScrollsAfterTheReadyTap()
    {
        Global.currentLevelNum = 2;
        GameData.GoldCoinNumber = 40;
        GameData.EasterEggsNumber = 2;
        Scenes.Load("GameScene");
        Assert.Equal(("level 1 - 2", "220", "2", "40"), (Text("level"), Text("distance"), Text("eggs"), Text("coins")));
        // One platform object is built per entry of the level data. ListAllObjsPath lines up index
        // by index with ListGameObjects, which the lookup below relies on.
        Assert.Equal(GameData.GetLevelData(2).Count, Game.ListAllObjsPath.Count);
        Assert.All(Game.ListGameObjects, o => Assert.False(o.activeSelf));
        // The path ends in @JG, and only the JG child of that platform is active; BG stays hidden.
        Transform space = Game.ListGameObjects[Game.ListAllObjsPath.IndexOf("SpacePlatform/SPProps@JG")].transform;
        Assert.True(space.FindChild("JG").gameObject.activeSelf);
        Assert.False(space.FindChild("BG").gameObject.activeSelf);

        // Before the ready tap nothing scrolls, so the distance holds at 220.
        Frames(10);
        Assert.Equal("220", Text("distance"));
        Click("ready");
        Frames(100);
        // 101 frames at speed 5.5 and 0.02 s a frame drop 11.1 units: 4 distance units.
        Assert.Equal("216", Text("distance"));
        Assert.Null(Find("ready"));
    }

    [Fact]
    public void HudCallsChangeWhatTheHudAndPlatformsShow()
    {
        Global.currentLevelNum = 1;
        Scenes.Load("GameScene");
        GameObject manager = Find("GameManager");
        // SendMessage finds these methods by name, so each string must match a method name exactly
        // as spelled. A wrong name would do nothing, and only the assertions would catch it.
        manager.SendMessage("SetEggNumber", 5);
        manager.SendMessage("SetGlodCoinNumber", 7);
        manager.SendMessage("SetLevelDistance", 300);
        manager.SendMessage("SetPowerProcess", 0.5f);
        Assert.Equal(("5", "7", "300", 300), (Text("eggs"), Text("coins"), Text("distance"), Game.TotalDistance));
        Assert.Equal(0.5f, Find("power").GetComponent<UISprite>().fillAmount);
        // One platform is switched on first so that HideAllObjects has something to turn off.
        Game.ListGameObjects[0].SetActive(true);
        manager.SendMessage("HideAllObjects");
        Assert.False(Game.ListGameObjects[0].activeSelf);
    }

    [Fact]
    public void LevelEndsOnceAtZeroSavesTheScoreAndUnlocksTheNext()
    {
        Global.currentLevelNum = 1;
        Scenes.Load("GameScene");
        PlayToEnd();
        Assert.Equal("0", Text("distance"));
        // Passing level 1 writes its single digit and raises the highest open level to 2.
        Assert.Equal(("3", 2, 1), (GameData.LevelScore, GameData.CurrentLevelNum, Game.EndStatus));
        Assert.Equal(3, Stars("end"));
        // Resuming and running more frames after the end must not pass the level a second time, so
        // the score and highest level stay unchanged.
        Game.GamePlay();
        Frames(10);
        Assert.Equal(("3", 2), (GameData.LevelScore, GameData.CurrentLevelNum));
    }

    [Fact]
    public void PauseStopsTimeScrollAndMusicAndPlayGoesOn()
    {
        Global.currentLevelNum = 1;
        Scenes.Load("GameScene");
        Click("ready");
        Transform camera = Find("Main Camera").transform;
        AudioSource music = Find("AudioManager").GetComponent<AudioSource>();
        Find("GameManager").SendMessage("GamePause");
        // The camera y is read after the pause, so any movement during the ten frames would show.
        float y = camera.position.y;
        Frames(10);
        Assert.Equal((y, 0f, false), (camera.position.y, Time.timeScale, music.isPlaying));
        Find("GameManager").SendMessage("GamePlay");
        Frames(10);
        // The camera scrolls toward smaller y, so a smaller value shows that scrolling resumed.
        Assert.True(camera.position.y < y);
        Assert.True(music.isPlaying);
    }

    [Fact]
    public void TeachTipsShowTheTipAndMaskAndPause()
    {
        Global.currentLevelNum = 1;
        Scenes.Load("GameScene");
        Game.ShowTeachTips("Teach/jump");
        Assert.NotNull(Find("Teach"));
        Assert.NotNull(Find("Mask"));
        // A tip pauses twice over: through the Global flag and through Time.timeScale.
        Assert.Equal((true, 0f), (Global.isPause, Time.timeScale));
    }

    [Fact]
    public void AdsShowFromALoadedNetworkUntilRemovedAndShareAndVideoPost()
    {
        Global.currentLevelNum = 1;
        Scenes.Load("GameScene");
        Game.ShowAds();
        Game.ShowAds();
        Game.ShowAds();
        // Three calls give one AdMob and one Chartboost interstitial, so not every call shows an
        // ad.
        Assert.Equal((1, 1), (Logged("AdMob interstitial shown"), Logged("Chartboost interstitial shown")));

        GameData.IsAdRemoved = true;
        Scenes.Load("GameScene");
        AdChartboost.CacheInterstisials();
        Game.ShowAds();
        // This count matches the two earlier lines of both networks. Staying at 2 means no
        // interstitial showed once ads were removed, even with Chartboost cached.
        Assert.Equal(2, Logged("interstitial shown"));

        Game.ShowVideoAds();
        Game.SocialShare();
        // Removing ads does not stop the reward video or the share post.
        Assert.Equal((1, 1), (Logged("level reward video"), Logged("Twitter post")));
    }

    [Fact]
    public void ShopShowsSavedItemsAndSetsUpBilling()
    {
        // Item indexes start at 0 for button hat1. Status 1 shows the O child, 2 shows E, and 0
        // shows neither, as the checks below trace.
        GameData.SetHatStatus(0, 1);
        GameData.SetHatStatus(1, 2);
        GameData.SetWingStatus(4, 1);
        GameData.SetSuitStatus(1, 1);
        GameData.SetFreeStatus(0, 1);
        Scenes.Load("MenuScene");
        Assert.Equal((true, false), (Shown("hat1", "O"), Shown("hat1", "E")));
        Assert.Equal((false, true), (Shown("hat2", "O"), Shown("hat2", "E")));
        Assert.Equal((false, false), (Shown("hat3", "O"), Shown("hat3", "E")));
        Assert.True(Shown("wing5", "O"));
        Assert.Equal((false, true), (Shown("suit1", "O"), Shown("suit2", "O")));
        Assert.Equal((true, false), (Shown("free1", "O"), Shown("free2", "O")));
        // Billing needs two frames before it is inited; see BillingIsInited below.
        Frames(2);
        Assert.True(GoogleIAP.isInited);
    }

    [Fact]
    public void HatsAndWingsBoughtWithCoinsWhileTheCoinsLast()
    {
        GameData.GoldCoinNumber = 400;
        Scenes.Load("MenuScene");
        Click("hat2");
        // hat2 costs 200 of the 400 coins. The MenuManager label shows the balance.
        Assert.Equal((200, "200", true), (GameData.GoldCoinNumber, Text("MenuManager"), Shown("hat2", "O")));
        Assert.Equal("You got the Bunny!", Text("Tooltip"));
        Click("wing1");
        // wing1 costs 150, leaving 50. Each status string holds one digit per item, with 1 at the
        // bought item's place.
        Assert.Equal(("01000", "10000", "50"), (GameData.HatStatus, GameData.WingStatus, Text("MenuManager")));
        Click("wing2");
        // wing2 costs more than the 50 left, so nothing changes and the not-enough tooltip shows.
        Assert.Equal((50, "10000", false), (GameData.GoldCoinNumber, GameData.WingStatus, Shown("wing2", "O")));
        Assert.Equal(GameString.STR_COIN_NOT_ENOUGH, Text("Tooltip"));
    }

    [Fact]
    public void ClickingOwnedItemsEquipsThemOneAtATimeAndTheWornOneTakesOff()
    {
        GameData.SetHatStatus(0, 1);
        GameData.SetHatStatus(1, 1);
        GameData.SetWingStatus(0, 1);
        Scenes.Load("MenuScene");
        Click("hat1");
        // Clicking an owned item sets its digit to 2 and the equipped number to its index plus
        // one.
        Assert.Equal(("21000", 1, true), (GameData.HatStatus, GameData.CurrentEquippedHat, Shown("hat1", "E")));
        Click("hat2");
        // Equipping hat2 puts hat1's digit back to 1, so only one hat is worn at a time.
        Assert.Equal(("12000", 2, true), (GameData.HatStatus, GameData.CurrentEquippedHat, Shown("hat1", "O")));
        Click("hat2");
        // Clicking the worn hat takes it off: its digit returns to 1, and the equipped number
        // becomes 0 for none.
        Assert.Equal(("11000", 0, true), (GameData.HatStatus, GameData.CurrentEquippedHat, Shown("hat2", "O")));
        Click("wing1");
        Assert.Equal(("20000", 1), (GameData.WingStatus, GameData.CurrentEquippedWing));
        Click("wing1");
        Assert.Equal(("10000", 0), (GameData.WingStatus, GameData.CurrentEquippedWing));
    }

    [Fact]
    public void MoneyPurchasesGoThroughTheDialogAndGrantOnlyWhenPaid()
    {
        Scenes.Load("MenuScene");
        Click("hat3");
        Click("close");
        Assert.Null(Find("GamePay"));
        Assert.Equal(0, Logged("purchase_start"));
        Find("hat1").transform.FindChild("price").GetComponent<UILabel>().text = "$0.49";
        Click("hat1");
        Assert.Null(Find("GamePay"));
        Click("hat3");
        Click("sms");
        Click("wing5");
        Click("visa");
        Frames(2);
        // With neither payment flag set, the sms and visa paths both fail. Two bug_failed lines
        // are logged, and nothing is granted or removed.
        Assert.Equal(2, Logged("bug_failed"));
        Assert.Equal(("00000", "00000", false), (GameData.HatStatus, GameData.WingStatus, GameData.IsAdRemoved));

        // This flag lets the sms path succeed; coin2 then adds 1000 coins within one frame.
        mp.MpUtils.paid = true;
        Click("coin2");
        Click("sms");
        Frames(1);
        Assert.Equal((1000, "1000"), (GameData.GoldCoinNumber, Text("MenuManager")));
        // This flag does the same for the visa path, which needs two frames.
        AndroidInAppPurchaseManager.paid = true;
        Click("suit1");
        Click("visa");
        Frames(2);
        // suit1 grants the suit, the third hat and the third wing, and it also removes ads.
        Assert.Equal(("100", "00100", "00100", true), (GameData.SuitStatus, GameData.HatStatus, GameData.WingStatus, GameData.IsAdRemoved));
        Assert.Equal(1, Logged("purchase_end suit1 1"));
        // An owned suit is not sold again: no dialog opens, only the tooltip.
        Click("suit1");
        Assert.Null(Find("GamePay"));
        Assert.Equal(GameString.STR_SUIT_AGAIN, Text("Tooltip"));
    }

    [Fact]
    public void BillingIsInitedOnlyAfterTheStoreConnectsAndTheProductsArrive()
    {
        Scenes.Load("MenuScene");
        Assert.False(GoogleIAP.isInited);
        Frames(1);
        // After one frame billing is still not inited; it takes the second frame, and the nine
        // products are logged once.
        Assert.False(GoogleIAP.isInited);
        Frames(1);
        Assert.True(GoogleIAP.isInited);
        Assert.Equal(1, Logged("9 products"));
    }

    [Fact]
    public void StoreBillingGoesToTheWinBillingSubscriber()
    {
        YDMM.Instance.Billing("30000", 1);
        // With no subscriber, Billing only logs.
        Assert.Equal(1, Logged("WinBilling is null!"));
        string got = null;
        Action<string, int> subscriber = (paycode, count) => got = paycode + "x" + count;
        YDMM.WinBilling += subscriber;
        YDMM.Instance.Billing("30000", 2);
        // The subscriber is removed before asserting, so the static event keeps no handler from
        // this fact.
        YDMM.WinBilling -= subscriber;
        Assert.Equal("30000x2", got);
    }
}
