// The hub (Select), the level pager, the start page, the stage list, the template's uGUI parts
// and the screen adjusters, driven through the example's scenes as a user would.
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the title hub from a fresh start. It checks the managers created at boot, the first
/// unlocks and the install date, and the daily login bonus. It also checks the level pager's pages,
/// dots and end buttons; the start page's vibration toggle and other-apps badge; and the stage
/// list's three item states. It then covers the fade into stage 1 with its in-game help, and the
/// screen adjusters for given device models and sizes. Device and language come from environment
/// variables read at Start, so tests that change them restore the old values in finally.
/// </summary>
public class SelectTests : GameTest
{
    /// <summary>
    /// Looked up anew on each read, so it reflects the ScrollView present at that moment.
    /// </summary>
    static StageScrollView Pager { get { return Find("ScrollView").GetComponent<StageScrollView>(); } }

    static float VibrateAlpha { get { return Find("StartVibrate").GetComponent<UISprite>().color.a; } }

    /// <summary>
    /// From the first page shown, index 2, two left taps reach page 0.
    /// </summary>
    static readonly string[] ToStartPage = { "tap LeftButton", "wait 0.5", "tap LeftButton", "wait 0.5" };

    [Fact]
    public void FirstStartOpensLevelsKeepsTheInstallDayAndGivesDayOne()
    {
        Run("wait 1");
        Assert.NotNull(Find("MainManager"));
        Assert.All(new object[] { MainManager.Instance, SceneNavigator.Instance, BGMManager.Instance, SEManager.Instance,
            CommonNativeManager.Instance, RankingManager.Instance, ShareManager.Instance, AdManager.Instance,
            LanguageHelper.Instance, IAPController.Instance }, Assert.NotNull);
        // Each of the six levels starts with 3 stages unlocked.
        for (int level = 1; level <= 6; level++) Assert.Equal(3, PlayerPrefs.GetInt("key_unlock_stage_" + level));
        var installed = DateTime.FromBinary(long.Parse(PlayerPrefs.GetString("InstallDateKey")));
        // The install date is stored as a DateTime.ToBinary string and must lie within a minute of
        // now.
        Assert.InRange((DateTime.Now - installed).TotalMinutes, 0, 1);
        Assert.Contains("sprite login_bg_1", Shown("LoginDay(Clone)", 1));
        Assert.Contains("text \"TODAY\"", Shown("DayLabel", 1));
        Assert.Contains("text \"DAY2\"", Shown("DayLabel", 2));
        // Day one's bonus is one hint point.
        Assert.Equal(1, PlayerPrefs.GetInt("key_hint_point"));
        Run("tap LoginOk");
        Assert.Null(Find("LoginFrame"));
        Assert.Contains("text \"1\"", Shown("HintPoints"));
    }

    [Theory]
    [InlineData(0, 0, 1)] // the same day: no second bonus
    [InlineData(2, 3, 2)] // two days on: day 3 is today, one more point
    [InlineData(7, 0, 1)] // day 8 is past the seven-day card
    public void ALaterStartGivesTheBonusOfItsDay(int daysOn, int today, int points)
    {
        Run("wait 1", "tap LoginOk", "quit");
        // Backdates the install day; 2 days back makes day 3 today.
        var installed = DateTime.Now.AddDays(-daysOn).ToBinary().ToString();
        PlayerPrefs.SetString("InstallDateKey", installed);
        // Saved before Start, which reads the file again.
        PlayerPrefs.Save();
        Start();
        Run("wait 1");
        // A later start keeps the original install date.
        Assert.Equal(installed, PlayerPrefs.GetString("InstallDateKey"));
        Assert.Equal(points, PlayerPrefs.GetInt("key_hint_point"));
        if (today == 0)
        {
            Assert.Null(Find("LoginFrame"));
            return;
        }
        Assert.Contains("text \"TODAY\"", Shown("DayLabel", today));
        // Day 1, already past, uses login_bg_2, and the day after today uses login_bg_3. Today
        // uses login_bg_1, as the first-start test shows.
        Assert.Contains("sprite login_bg_2", Shown("LoginDay(Clone)", 1));
        Assert.Contains("sprite login_bg_3", Shown("LoginDay(Clone)", today + 1));
    }

    [Fact]
    public void SlideButtonsAndSwipesMovePageAndDotAndALevelButtonOpensItsStages()
    {
        Run("wait 1", "tap LoginOk", "tap RightButton", "wait 0.5");
        // One right tap from index 2 goes to 3, and dot 4, the index plus one, turns on.
        Assert.Equal(3, Pager.CurrentPageIndex);
        Assert.Contains("sprite icon_dot_on", Shown("Dot4"));
        Assert.Contains("sprite icon_dot_off", Shown("Dot3"));
        Run("tap LeftButton", "wait 0.5");
        Assert.Equal(2, Pager.CurrentPageIndex);
        Assert.Contains("sprite icon_dot_on", Shown("Dot3"));
        // A left swipe moves forward a page just as RightButton does, and the page then sits at x
        // 0.
        Run("swipe left", "wait 0.5");
        Assert.Equal(3, Pager.CurrentPageIndex);
        Assert.Contains("sprite icon_dot_on", Shown("Dot4"));
        Assert.Equal(0f, Find("Page4").transform.position.x);
        Run("swipe right", "wait 0.5", "swipe right", "wait 0.5");
        Assert.Equal(1, Pager.CurrentPageIndex);
        Assert.Contains("sprite icon_dot_on", Shown("Dot2"));
        Assert.Contains("button on", Shown("NoAdsItem"));
        Run("swipe left", "wait 0.5", "tap RightButton", "wait 0.5", "tap LevelButton2", "wait 1");
        Assert.Equal("SelectStage", ActiveScene);
        Assert.Equal(2, MainManager.Instance.CurrentLevel);
        Assert.Contains("text \"LEVEL 2\"", Shown("LevelTitle"));
    }

    [Theory]
    [InlineData("LeftButton", 3, 0, "right")]
    [InlineData("RightButton", 6, 7, "left")]
    public void ThePagerStopsAtItsEnds(string button, int taps, int page, string swipe)
    {
        Run("wait 1", "tap LoginOk");
        // Enough taps to pass the end: 3 left taps from index 2 stop at 0, and 6 right taps stop
        // at 7. The swipe past the end changes nothing, and that end's button turns off.
        for (int i = 0; i < taps; i++) Run("tap " + button, "wait 0.5");
        Run("swipe " + swipe, "wait 0.5");
        Assert.Equal(page, Pager.CurrentPageIndex);
        Assert.Contains("sprite icon_dot_on", Shown("Dot" + (page + 1)));
        Assert.Contains("button off", Shown(button));
    }

    [Fact]
    public void ALevelButtonActsOnlyOnItsOwnPageAndBackReturnsToThatPage()
    {
        // LevelButton2 is not on the first page shown, so tapping it there stays in Select. After
        // one right tap it opens level 2, and Back returns to page 3.
        Run("wait 1", "tap LoginOk", "tap LevelButton2", "wait 1");
        Assert.Equal("Select", ActiveScene);
        Run("tap RightButton", "wait 0.5", "tap LevelButton2", "wait 1", "tap BackButton", "wait 1");
        Assert.Equal("Select", ActiveScene);
        Assert.Equal(3, Pager.CurrentPageIndex);
        Assert.Contains("sprite icon_dot_on", Shown("Dot4"));
    }

    [Fact]
    public void StartPageSwitchesVibrationCallsThePluginAndStartsTheTutorial()
    {
        Run("wait 1", "tap LoginOk");
        Run(ToStartPage);
        Assert.True(UserData.IsVibrate);
        Assert.Equal(1f, VibrateAlpha);
        Run("tap StartVibrate");
        Assert.False(UserData.IsVibrate);
        Assert.Equal(0.5f, VibrateAlpha);
        Run("tap StartVibrate");
        Assert.True(UserData.IsVibrate);
        Assert.Equal(1f, VibrateAlpha);
        Assert.NotNull(Find("NewBadge"));
        TakeLog();
        Run("tap HouseAdButton");
        Assert.Null(Find("NewBadge"));
        Assert.Contains("showCommonWebUSA", TakeLog());
        Run("tap RateButton");
        Assert.Contains("ShowAppStoreInApp", TakeLog());
        Run("tap StartHelp", "wait 1");
        Assert.Equal("Game", ActiveScene);
        // The tutorial runs as stage 0.
        Assert.Equal(0, MainManager.Instance.CurrentStage);
    }

    [Fact]
    public void VibrationAndTheOtherAppsPressSurviveARestart()
    {
        Run("wait 1", "tap LoginOk");
        Run(ToStartPage);
        Run("tap StartVibrate", "tap HouseAdButton");
        Restart();
        Run("wait 1");
        Assert.False(UserData.IsVibrate);
        // The vibration setting and the badge press are both read back from PlayerPrefs after the
        // restart.
        Assert.Equal(0.5f, VibrateAlpha);
        Assert.Null(Find("NewBadge"));
    }

    [Theory]
    [InlineData(9, false)]
    [InlineData(10, true)]
    public void TheOtherAppsBadgeComesBackTenDaysAfterAPress(int daysAgo, bool shown)
    {
        // The badge returns 10 days after the press but not at 9.
        PlayerPrefs.SetString("UserData_TimeOfPushedHouseAdButton", DateTime.Now.AddDays(-daysAgo).ToBinary().ToString());
        Run("wait 1");
        Assert.Equal(shown, Find("NewBadge") != null);
    }

    [Fact]
    public void StageListShowsClearedOpenAndLockedAndStartsAnOpenStage()
    {
        PlayerPrefs.SetInt("key_first_play", 1);
        MainManager.Instance.updateStageClear(1, 1);
        // With stage 1 cleared and 4 unlocked, item 1 shows cleared, item 4 open and item 5
        // locked. The list has 100 items and none past them.
        PlayerPrefs.SetInt("key_unlock_stage_1", 4);
        Run("wait 1", "tap LoginOk", "tap LevelButton1", "wait 1");
        Assert.NotNull(Find("StageItem(Clone)", 100));
        Assert.Null(Find("StageItem(Clone)", 101));
        Assert.Contains("sprite stage_piece_clear", Shown("StageItem(Clone)", 1));
        Assert.Contains("sprite stage_piece_on", Shown("StageItem(Clone)", 4));
        Assert.Contains("sprite stage_piece_off", Shown("StageItem(Clone)", 5));
        Assert.Contains("text \"1/100\"", Shown("ClearInfo"));
        // A locked item does nothing, while an open one starts its stage, numbered with two
        // digits.
        Run("tap StageItem(Clone) 5", "wait 1");
        Assert.Equal("SelectStage", ActiveScene);
        Run("tap StageItem(Clone) 3", "wait 1");
        Assert.Equal("Game", ActiveScene);
        Assert.Equal(3, MainManager.Instance.CurrentStage);
        Assert.Contains("text \"03\"", Shown("StageNoLabel"));
    }

    [Fact]
    public void FirstStageAfterAnotherStageFadesToStage1WhichGameHelpBeginsAndALowerScoreKeepsTheBest()
    {
        // A stored high score of 7 is above this clear's score, so Best stays 7.
        PlayerPrefs.SetInt("UserData_HighScore", 7);
        OpenStage(2);
        foreach (var move in new[] { "right", "down", "right", "right", "up", "right" }) Run("swipe " + move, "wait 0.5");
        Run("wait 3", "tap StagesButton", "wait 1", "tap FirstStage");
        // Right after FirstStage the fade is running and SelectStage is still active; 0.4 s later
        // Game is.
        Assert.True(SceneNavigator.Instance.IsFading);
        Assert.Equal("SelectStage", ActiveScene);
        Run("wait 0.4");
        Assert.Equal("Game", ActiveScene);
        Assert.Equal(1, MainManager.Instance.CurrentStage);
        // Stage 1 opened this way waits for GameHelp before play starts.
        Assert.False(GameManager.Instance.IsPlayingGame);
        Assert.Contains("text \"0\"", Shown("ScoreLabel"));
        Assert.Contains("text \"01\"", Shown("StageNoLabel"));
        Run("tap GameHelp");
        Assert.True(GameManager.Instance.IsPlayingGame);
        Assert.Null(Find("GameHelp"));
        Run("wait 1");
        foreach (var move in new[] { "right", "right", "down", "down", "right", "right", "down" }) Run("swipe " + move, "wait 0.5");
        Run("wait 3");
        Assert.Contains("text \"7\"", Shown("Best"));
        var log = TakeLog();
        Assert.Contains("Call(reportScore, 1, 2)", log);
        Assert.Contains("Call(reportScore, 1, 1)", log);
        // Scores for stages 2 and 1 are both reported, and no review popup is requested.
        Assert.DoesNotContain("showReviewPopup", log);
    }

    [Fact]
    public void GameHelpStepsAsideForAStageOpenedFromTheList()
    {
        OpenStage(3);
        Assert.Equal("Game", ActiveScene);
        // Stage 3 opened from the list shows no GameHelp.
        Assert.Null(Find("GameHelp"));
    }

    // 640x1136 is narrower than the 640x960 reference, so the widening rate clamps to 0; 768x1024
    // is wider: rate (768/1024)/(640/960) - 1 = 0.125, so Logo y 300 + 75 * 0.125, BottomMenu
    // -400 - 100 * 0.125, scale 1 + 0.5 * 0.125; an iPad takes y * 0.8 and scale 0.8. The camera
    // keeps 6 at 640/1136 and takes 6 * (640/1136) / 0.75 at 768x1024, iPad or not.
    [Theory]
    [InlineData("Android Phone", "640x1136", 6f, 300f, -400f, 1f)]
    [InlineData("Android Phone", "768x1024", 4.50704f, 309.375f, -412.5f, 1.0625f)]
    [InlineData("iPad8,1", "768x1024", 4.50704f, 240f, -320f, 0.8f)]
    public void AdjustersFitTheScreen(string model, string screen, float camera, float logoY, float menuY, float scale)
    {
        // The old values are kept so the finally block can restore them.
        var model0 = Environment.GetEnvironmentVariable("UNITY_DEVICE_MODEL");
        var screen0 = Environment.GetEnvironmentVariable("UNITY_SCREEN_SIZE");
        Environment.SetEnvironmentVariable("UNITY_DEVICE_MODEL", model);
        Environment.SetEnvironmentVariable("UNITY_SCREEN_SIZE", screen);
        try
        {
            Start();
            Run("wait 1");
            Assert.Equal(camera, Find("Main Camera").GetComponent<Camera>().orthographicSize, 3);
            Assert.Equal(logoY, Find("Logo").GetComponent<RectTransform>().anchoredPosition.y, 3);
            Assert.Equal(menuY, Find("BottomMenu").GetComponent<RectTransform>().anchoredPosition.y, 3);
            Assert.Equal(scale, Find("Logo").transform.localScale.x, 3);
            Assert.Equal(scale, Find("BottomMenu").transform.localScale.y, 3);
        }
        finally
        {
            Environment.SetEnvironmentVariable("UNITY_DEVICE_MODEL", model0);
            Environment.SetEnvironmentVariable("UNITY_SCREEN_SIZE", screen0);
        }
    }
}
