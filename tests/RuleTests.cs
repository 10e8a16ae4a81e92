/*
 * Checks the rules that the jobs rest on. One part covers how the chooser maps the highest open
 * level and the saved score digits to pages, stars and locks. Another covers how CameraSpeed keeps
 * a fallback speed. Others cover how the candy count sets a level's stars, when a pass replaces a
 * saved digit, and which items each SMS and Google product grants.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on.</summary>
public class RuleTests : GameTest
{
    [Fact]
    public void ChooserLocksPastTheHighestLevelAndOpensEarlierPages()
    {
        Scenes.Load("MenuScene");
        // With no saved progress only level 1 is open.
        Assert.Equal(("pick", 0, "lock"), (Sprite("b1"), Stars("b1"), Sprite("b2")));

        // Level 10 ends its page: all ten are open, the last one not yet passed.
        GameData.CurrentLevelNum = 10;
        GameData.LevelScore = "123123123";
        Scenes.Load("MenuScene");
        // b3 shows the third digit, 3. Level 10 has no digit yet, so it reads as pick with 0
        // stars.
        Assert.Equal(("bg1", "pick", 0, 3), (Sprite("ChooseLevel"), Sprite("b10"), Stars("b10"), Stars("b3")));

        // Past the last level the chooser shows the last page, all open with its stars.
        GameData.CurrentLevelNum = 21;
        GameData.LevelScore = "33333333331232112321";
        Scenes.Load("MenuScene");
        // The 20th digit is 1, so b10, which is level 20, shows its label and one star.
        Assert.Equal(("bg2", "pick", true, 1), (Sprite("ChooseLevel"), Sprite("b10"), Shown("b10", "Label"), Stars("b10")));
        Click("b2");
        Assert.Equal(("level 2 - 2", 12), (Text("level"), Global.currentLevelNum));
    }

    [Fact]
    public void CameraSpeedKeepsTheFirstNonZeroSpeedToFallBackOn()
    {
        GameManager manager = new GameObject("GameManager").AddComponent<GameManager>();
        manager.CameraSpeed = 0;
        manager.CameraSpeed = 5;
        manager.CameraSpeed = 8;
        Assert.Equal(8, manager.CameraSpeed);
        // The negative value is not kept. The getter gives 5, the first non-zero speed set, not
        // the later 8.
        manager.CameraSpeed = -1;
        Assert.Equal(5, manager.CameraSpeed);
    }

    [Fact]
    public void FewerCandiesScoreMoreAndOnlyABetterScoreReplacesTheSavedOne()
    {
        // Level 1: speed 5 and length 200 give a base of 8 candies.
        Global.currentLevelNum = 1;
        Scenes.Load("GameScene");
        foreach ((int candies, string score) in new[] { (8, "3"), (9, "2"), (14, "1"), (19, "0") })
        {
            // The saved score is cleared first because only a better score replaces a saved one.
            // This way each pass writes its own digit.
            GameData.LevelScore = string.Empty;
            Global.eatCandyNum = candies;
            Game.PassLevelHandler();
            Assert.Equal(score, GameData.LevelScore);
        }

        // Level 2 (base 9) replayed below the highest level: its digit only rises, no level unlocks.
        GameData.CurrentLevelNum = 5;
        GameData.LevelScore = "3123";
        Global.currentLevelNum = 2;
        Global.eatCandyNum = 20;
        Game.PassLevelHandler();
        // 20 candies score no better than the saved 1, so the second digit stays.
        Assert.Equal("3123", GameData.LevelScore);
        Global.eatCandyNum = 0;
        Game.PassLevelHandler();
        // Zero candies score 3, which replaces the second digit 1. CurrentLevelNum stays 5 because
        // level 2 lies below it.
        Assert.Equal(("3323", 5), (GameData.LevelScore, GameData.CurrentLevelNum));
    }

    [Fact]
    public void SmsProductsAndGoogleSkusGrantTheirItems()
    {
        var purchases = new[]
        {
            ("SMSPurchaseSuccessHandler", FortumoIAP.SPN_ITEMCOIN_TWO, "00000", "00000", "000", 1000),
            ("SMSPurchaseSuccessHandler", FortumoIAP.SPN_ITEMHAT_FIVE, "00001", "00000", "000", 0),
            ("SMSPurchaseSuccessHandler", FortumoIAP.SPN_ITEMWING_FIVE, "00000", "00001", "000", 0),
            ("SMSPurchaseSuccessHandler", FortumoIAP.SPN_ITEMSUIT_ONE, "00100", "00100", "100", 0),
            ("VISAPurchaseSuccessHandler", GoogleIAP.SKU_ITEMCOIN_THREE, "00000", "00000", "000", 2500),
            ("VISAPurchaseSuccessHandler", GoogleIAP.SKU_ITEMHAT_THREE, "00100", "00000", "000", 0),
            ("VISAPurchaseSuccessHandler", GoogleIAP.SKU_ITEMWING_FIVE, "00000", "00001", "000", 0),
            ("VISAPurchaseSuccessHandler", GoogleIAP.SKU_ITEMSUIT_THREE, "00001", "00001", "001", 0),
        };
        foreach ((string handler, string product, string hats, string wings, string suits, int coins) in purchases)
        {
            // Saved data is wiped every round, so each grant is checked on its own. Each of the
            // eight also sets IsAdRemoved.
            PlayerPrefs.DeleteAll();
            Scenes.Load("MenuScene");
            Find("Shop").SendMessage(handler, product);
            Assert.Equal((hats, wings, suits, coins, true), (GameData.HatStatus, GameData.WingStatus, GameData.SuitStatus, GameData.GoldCoinNumber, GameData.IsAdRemoved));
        }
    }
}
