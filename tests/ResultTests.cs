// The Result scene, the roulette, the shop and the ads and reports, played
// through the example's scenes as a user would.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays stage 1 or 2 of level 1 by swipes, then checks the Result scene and what follows it. That
/// covers the buttons' destinations, the clear-text animation, the leaderboard and share calls, and
/// the roulette payout. It also covers shop purchases that grant only on a success message, ad
/// updates per scene and on pause, the splash ad from the third clear, and the once-a-day retention
/// report. Plugin calls are counted by matching their exact CommonPlugin.Call text in the captured
/// console log, so each check first empties the log with TakeLog.
/// </summary>
public class ResultTests : GameTest
{
    /// <summary>
    /// The seven steps of level 1 stage 1, from S to G on the board map.
    /// </summary>
    static readonly string[] Stage1 = { "right", "right", "down", "down", "right", "right", "down" };
    static readonly string[] Stage2 = { "right", "down", "right", "right", "up", "right" };

    void Play(string[] moves)
    {
        // 0.5 s per swipe covers the roll, and the extra 3 s lets the Result scene load.
        foreach (var move in moves) Run("swipe " + move, "wait 0.5");
        Run("wait 3");
    }

    /// <summary>How many times the plugin was called with exactly these arguments.</summary>
    static int Calls(string log, string call)
    {
        // Escaping makes the parentheses and commas match literally. Because the closing
        // parenthesis is part of the pattern, showLeaderBoard, 0 matches only calls with exactly
        // that argument list.
        return Regex.Matches(log, Regex.Escape("CommonPlugin.Call(" + call + ")")).Count;
    }

    static string Text(string name)
    {
        // Throws if the object is missing or carries no UILabel.
        return Find(name).GetComponent<UILabel>().text;
    }

    [Theory]
    [InlineData("NextButton", 1, 1, "Game", "LEVEL 1 2")]
    [InlineData("NextButton", 6, 100, "Select", null)]
    [InlineData("StagesButton", 1, 1, "SelectStage", "LEVEL 1")]
    [InlineData("LevelsButton", 1, 1, "Select", null)]
    [InlineData("BackToTitle", 1, 1, "Select", null)]
    public void ResultButtonsLeadOn(string button, int level, int stage, string scene, string title)
    {
        OpenStage(1);
        Play(Stage1);
        // Level and stage are overwritten after the clear, so each button acts as if that stage
        // had just been cleared; Next from level 6 stage 100 leads back to Select.
        MainManager.Instance.CurrentLevel = level;
        MainManager.Instance.CurrentStage = stage;
        Run("tap " + button, "wait 1");
        Assert.Equal(scene, ActiveScene);
        // In the Game case, the two level labels joined by a space must read LEVEL 1 2.
        if (scene == "Game") Assert.Equal(title, Text("LevelLabel1") + " " + Text("LevelLabel2"));
        if (scene == "SelectStage") Assert.Equal(title, Text("StageTitle"));
        if (scene == "Select") Assert.NotNull(Find("LevelButton1"));
    }

    [Fact]
    public void ResultAnimatesTheClearShowsTheLeaderboardAndSharesTheStage()
    {
        OpenStage(2);
        Play(Stage2);
        var frames = "";
        // Samples 120 frames of about 1/60 s and appends a sprite name only when it differs from
        // the last one kept, giving the sequence of changes.
        for (int i = 0; i < 120; i++)
        {
            Run("wait 0.0167");
            var frame = Shown("ClearText").Split(' ').Last();
            if (!frames.EndsWith(" " + frame)) frames += " " + frame;
        }
        // Expects text_clear_1 through text_clear_7 twice and then text_clear_1 again, so the
        // animation loops.
        Assert.Contains(string.Join(" ", Enumerable.Range(1, 7).Concat(Enumerable.Range(1, 7)).Select(n => "text_clear_" + n)) + " text_clear_1", frames);
        Assert.NotNull(Find("EndingStage"));
        Assert.NotNull(Find("EndingStageValue"));

        TakeLog();
        Run("tap LeaderboardButton");
        var log = TakeLog();
        Assert.Equal(1, Calls(log, "showLeaderBoard, 0"));
        Assert.Equal(1, Calls(log, "showOptionalAdRank"));

        Run("tap TweetButton");
        // Captures the share call's argument up to the parenthesis that ends the logged line;
        // Singleline lets the message itself span several lines.
        var tweet = Regex.Match(TakeLog(), @"Call\(launchTwitterWithMessage, (.*?)\)\n", RegexOptions.Singleline);
        Assert.Equal("I cleared stage 2!\n#JellyBlock\nhttps://example.com/jellyblock", tweet.Groups[1].Value);
    }

    [Fact]
    public void RouletteSpinAddsTheValueItLandsOn()
    {
        OpenStage(1);
        Play(Stage1);
        int before = UserData.Coin;
        TakeLog();
        Run("tap SpinButton", "wait 12");
        // Parses the landed value from the logged Value line; it must be one of the seven wheel
        // values.
        int value = int.Parse(Regex.Match(TakeLog(), @"Value: (\d+)").Groups[1].Value);
        Assert.Contains(value, new[] { 25, 50, 100, 150, 200, 250, 300 });
        Assert.Equal(before + value, UserData.Coin);
        Assert.Equal((before + value).ToString(), Text("ResultCoinLabel"));
        // The total label shows the gain with a plus sign, for example +150.
        Assert.Equal("+" + value, Text("CoinTotalLabel"));
    }

    [Fact]
    public void ShopItemsCallThePluginAndOnlyAPaidAnswerGrants()
    {
        Run("wait 1", "tap LoginOk", "tap LeftButton", "wait 0.5");
        TakeLog();
        var items = new[] { "NoAdsItem", "Coin900Item", "Coin5000Item", "Coin11000Item", "Coin24000Item", "RestoreItem" };
        var calls = new[] { "buyNoAd", "buyCoin900", "buyCoin5000", "buyCoin11000", "buyCoin24000", "restorePurchases" };
        // Each shop item must call its own plugin method exactly once.
        for (int i = 0; i < items.Length; i++)
        {
            Run("tap " + items[i]);
            Assert.Equal(1, Calls(TakeLog(), calls[i]));
        }
        Run("wait 3");
        // Without a success answer, no coins and no no-ads flag are granted.
        Assert.Equal(0, UserData.Coin);
        Assert.False(PlayerPrefs.HasKey("key_no_ads"));
        Assert.NotNull(Find("NoAdsItem"));

        // Sends the success message the native side would send; after the 3 s wait the 900 coins
        // are added and shown.
        GameObject.Find("NativeManager").SendMessage("BuyCoinSuccess900");
        Run("wait 3");
        Assert.Equal(900, UserData.Coin);
        Assert.Equal("900", Text("CoinLabel"));

        GameObject.Find("NativeManager").SendMessage("RemoveAdsSuccess");
        Run("wait 0.5");
        Assert.Null(Find("NoAdsItem"));
        Assert.Equal(1, Calls(TakeLog(), "hideAllAds"));

        // After a restart, the no-ads item stays hidden and the coins stay 900, read back from
        // PlayerPrefs.
        Restart();
        Run("wait 1", "tap LeftButton", "wait 0.5");
        Assert.Null(Find("NoAdsItem"));
        Assert.Equal("900", Text("CoinLabel"));
    }

    [Fact]
    public void AdsFollowTheScenesAndThePauseAndAPlayIsReported()
    {
        PlayerPrefs.SetInt("key_first_play", 1);
        Run("wait 1");
        var log = TakeLog();
        // The title load reports ad mode 0. Below, the stage list reports 3, Game 1, pause 10000,
        // and resume 1 again.
        Assert.Equal(1, Calls(log, "updateAd, 0"));
        // From the first return to the title on, each scene load updates the ad for the active scene.
        Run("tap LoginOk", "tap LevelButton1", "wait 1");
        Assert.Equal(1, Calls(TakeLog(), "updateAd, 3"));
        Run("tap StageItem(Clone) 1", "wait 2");
        log = TakeLog();
        Assert.Equal("Game", ActiveScene);
        Assert.Equal(1, Calls(log, "updateAd, 1"));
        Assert.Equal(1, Calls(log, "reportToFlurry, T_GAME_START"));

        Run("tap PauseButton");
        Assert.Equal(1, Calls(TakeLog(), "updateAd, 10000"));
        Run("tap ResumeButton");
        Assert.Equal(1, Calls(TakeLog(), "updateAd, 1"));
        Run("background", "foreground");
        Assert.Equal(1, Calls(TakeLog(), "updateAd, 10000"));
        Run("tap ResumeButton");
        Assert.Equal(1, Calls(TakeLog(), "updateAd, 1"));

        Play(Stage1);
        log = TakeLog();
        Assert.NotNull(Find("NextButton"));
        Assert.Equal(1, Calls(log, "reportToFlurry, Lv_1_1Clear"));
        Assert.Equal(1, Calls(log, "reportToFlurry, PLAY_COUNT:1"));
        // The Result scene after a clear sends no ad update with mode 2.
        Assert.Equal(0, Calls(log, "updateAd, 2"));
    }

    [Fact]
    public void SplashShowsOnNextFromTheThirdClear()
    {
        // One earlier clear, at level 2 stage 50, makes the clears of stages 1 and 2 the second
        // and third overall.
        MainManager.Instance.updateStageClear(2, 50);
        OpenStage(1);
        Play(Stage1);
        TakeLog();
        Run("tap NextButton", "wait 1");
        Assert.Equal(0, Calls(TakeLog(), "showOptionalAd, True"));
        Play(Stage2);
        Run("tap NextButton", "wait 1");
        Assert.Equal(1, Calls(TakeLog(), "showOptionalAd, True"));
    }

    [Fact]
    public void RetentionIsReportedOnceOnALaterDay()
    {
        // An install date two days back, stored as a DateTime.ToBinary string, with the retention
        // count at 0 so day 2 is unreported.
        PlayerPrefs.SetString("InstallDateKey", DateTime.Now.AddDays(-2).ToBinary().ToString());
        PlayerPrefs.SetInt("RetentionCountKey", 0);
        Restart();
        Run("wait 1");
        Assert.Equal(1, Calls(TakeLog(), "reportRetentionCount, 2"));
        // Labels for days 1 to 4, with the third shown as today.
        Assert.Equal(new[] { "DAY1", "DAY2", "TODAY", "DAY4" }, Enumerable.Range(1, 4).Select(n => Find("DayLabel", n).GetComponent<UILabel>().text));
        Assert.Contains("sprite login_bg_1", Shown("LoginDay(Clone)", 3));

        // A second start on the same day sends no second report and shows no login frame.
        Restart();
        Run("wait 1");
        Assert.Equal(0, Calls(TakeLog(), "reportRetentionCount, 2"));
        Assert.Null(Find("LoginFrame"));
    }
}
