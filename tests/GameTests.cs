// Playing a stage, reset, hints, the tutorial, pause; then the goal rule and
// every shipped stage solved by its own steps. Stage 1 of level 1 (a 1×1×1 block) is the board:
//   z3  S . .        S start (a floor tile), G goal; 8 tiles, x 0 … 4;
//   z2      .        the steps: right right down down right right down.
//   z1      . . .
//   z0          G
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Drives the Game scene through the shared harness. Each test opens a stage and moves the block
/// with key or swipe commands, waiting long enough after each for the roll. It then checks cell
/// positions, tile counts, loaded scenes, logged plugin calls and saved PlayerPrefs. Helpers read
/// the block's cell rounded to two decimals, count the floor tiles under Map, and load a stage's
/// step list from its JSON file under Resources. Later tests check the goal rule on a two-cell
/// block. They also replay each stage file numbered 1 to 4 by its own steps, expecting Result only
/// after the last step.
/// </summary>
public class GameTests : GameTest
{
    // ---- helpers ----

    /// <summary>Where the 1×1×1 block's cell stands, x and z.</summary>
    static (double x, double z) Cell()
    {
        // Takes the first active Cell(Clone). When no block is built, Find returns null and this
        // line throws rather than returning a position.
        var p = Find("Cell(Clone)").transform.position;
        // Rounding to two places lets the tuples compare equal despite float drift from movement;
        // a position of 2.0000001 becomes 2.
        return (Math.Round(p.x, 2), Math.Round(p.z, 2));
    }

    static bool Loaded(string scene)
    {
        // Checks every loaded scene slot, not just the active one, so scenes loaded over Game,
        // such as Result or Select, are found.
        return Enumerable.Range(0, SceneManager.sceneCount).Any(i => SceneManager.GetSceneAt(i).name == scene && SceneManager.GetSceneAt(i).isLoaded);
    }

    static int Tiles()
    {
        var map = Find("Map").transform;
        // Counts only the Map children whose names start with TileFloor, so the count depends on
        // how the tile prefabs are named.
        return Enumerable.Range(0, map.childCount).Count(i => map.GetChild(i).name.StartsWith("TileFloor"));
    }

    static string[] Steps(int level, int stage)
    {
        // Reads from the build output's Resources folder; level 3 stage 2 gives
        // Resources/level_3/stage_2.json. A missing file or a missing steps property throws.
        var file = Path.Combine(AppContext.BaseDirectory, "Resources", "level_" + level, "stage_" + stage + ".json");
        using (var doc = JsonDocument.Parse(File.ReadAllText(file)))
            return doc.RootElement.GetProperty("steps").EnumerateArray().Select(s => s.GetString()).ToArray();
    }

    /// <summary>One step of a stage file by its arrow key, and the roll's 0.3 s.</summary>
    void Roll(string move)
    {
        // Turns a lowercase step into a key name, so down becomes DownArrow. The 0.4 s wait covers
        // the 0.3 s roll. An empty move string throws on move[0].
        Run("key " + char.ToUpper(move[0]) + move.Substring(1) + "Arrow", "wait 0.4");
    }

    // ---- 5. playing a stage ----

    [Fact]
    public void AStageIsBuiltRolledByKeysAndSwipesAndEndedOnTheGoal()
    {
        OpenStage(1);
        Assert.Equal(8, Tiles());
        // The start cell is the reference for every expected position below, given as offsets in x
        // and z.
        var start = Cell();
        Run("key UpArrow", "wait 0.6");          // off the top row: it rolls back
        Assert.Equal(start, Cell());
        Run("swipe right", "wait 0.4");
        // A right move adds 1 to x, so the block is at start.x + 1 with z unchanged.
        Assert.Equal((start.x + 1, start.z), Cell());
        // Exactly one water effect must exist after the first roll, and its parent tile must sit
        // under the block's cell.
        Assert.Single(Host.Find("JellyWater(Clone)"));
        var tile = Find("JellyWater(Clone)").transform.parent.position;
        Assert.Equal(Cell(), (Math.Round(tile.x, 2), Math.Round(tile.z, 2)));
        Run("key RightArrow", "wait 0.4", "key DownArrow", "wait 0.4");
        // After right, right, down the block is 2 up in x and 1 down in z, following the board
        // map's path.
        Assert.Equal((start.x + 2, start.z - 1), Cell());
        foreach (var move in new[] { "down", "right", "right" }) Run("swipe " + move, "wait 0.4");
        Run("wait 3");
        // After six of the seven steps, the Result scene must still be absent 3 s later.
        Assert.False(Loaded("Result"));

        // Clears the log so that only calls caused by the final roll are checked below.
        TakeLog();
        Run("swipe down", "wait 0.6");           // the goal flare grows, and the end rectangles fade and narrow
        var rect = Find("EndRect1");
        // At 0.6 s in, an alpha below 1 and an x scale below 1 show the end effect has started but
        // not finished.
        Assert.True(rect.GetComponent<SpriteRenderer>().color.a < 1 && rect.transform.localScale.x < 1);
        Run("wait 2.4");
        Assert.True(Loaded("Result"));
        Assert.NotNull(Find("NextButton"));
        Assert.Contains("text \"1\"", Shown("Best"));
        var log = TakeLog();
        Assert.Contains("Call(reportScore, 1, 1)", log);
        Assert.Contains("Call(showReviewPopup)", log);
        // PlayCount is checked in memory first. After Restart it is checked through its saved key,
        // which proves it was written to PlayerPrefs.
        Assert.Equal(1, UserData.PlayCount);
        Restart();
        // Restart resets the statics and re-reads the prefs file; the level 1 clear string then
        // starts with its first flag set, meaning stage 1 is cleared.
        Assert.StartsWith("1#0#", PlayerPrefs.GetString("key_clear_stage_1"));
        Assert.Equal(3, PlayerPrefs.GetInt("key_unlock_stage_1"));
        Assert.Equal(1, PlayerPrefs.GetInt("UserData_PlayCount"));
    }

    // ---- 6. reset ----

    [Fact]
    public void ResetRebuildsTheStageWhereItStarted()
    {
        OpenStage(1);
        var start = Cell();
        // The 2 s wait after reset lets the board rebuild before the tile count and the position
        // are read.
        Run("swipe right", "wait 0.4", "swipe right", "wait 0.4", "tap ResetButton", "wait 2");
        Assert.Equal(8, Tiles());
        Assert.Equal(start, Cell());
        // A roll after reset still moves one cell, so input is accepted again.
        Run("swipe right", "wait 0.4");
        Assert.Equal((start.x + 1, start.z), Cell());
    }

    [Fact]
    public void AResetAfterAHintShowsTheBoughtStepsAgainWithoutCharging()
    {
        OpenStage(1);
        // 50 coins is exactly the first hint's cost, so the purchase leaves 0.
        UserData.Coin = 50;
        // Reset comes 4.5 s in, after the hint replay; 0.5 s later the marks must be gone.
        Run("tap HintButton", "tap HintOk", "wait 4.5", "tap ResetButton", "wait 0.5");
        Assert.Empty(Host.Find("Hint"));
        // Six seconds later the same five marks return while the coins stay 0, so the hint was
        // shown again without being bought again. Select not being loaded shows the shop never
        // opened.
        Run("wait 6");
        Assert.Equal(5, Host.Find("Hint").Count);
        Assert.Equal(0, UserData.Coin);
        Assert.False(Loaded("Select"));
    }

    // ---- 7. hints ----

    [Fact]
    public void AHintSpendsTheCoinsDoublesTheCostMarksTheTilesAndReplaysTheMoves()
    {
        OpenStage(1);
        UserData.Coin = 120;
        // With 120 coins the first hint costs 50, leaving 70 both in memory and in PlayerPrefs;
        // the cost label then reads 100.
        Run("tap HintButton", "tap HintOk", "wait 0.1");
        Assert.Null(Find("HintPopup"));
        Assert.Equal(70, UserData.Coin);
        Assert.Equal(70, PlayerPrefs.GetInt("UserData_Coin"));
        Assert.Contains("100 coins", Shown("HintCost"));
        Assert.NotNull(Find("HintPlayer"));

        Run("wait 4.5");
        // Collects the addresses of the tiles flagged IsShowHint; each address is a Vector3 with y
        // 0.
        var marked = Find("Map").GetComponentsInChildren<TileObject>().Where(t => t.IsShowHint).Select(t => t.ObjModel.TileAddress);
        // From the start at (1,3), the first five steps are right, right, down, down, right, and
        // they land on these addresses in order.
        var expected = new[] { (1, 3), (2, 3), (2, 2), (2, 1), (3, 1) }.Select(a => new Vector3(a.Item1, 0, a.Item2)).ToList();
        // Both sides are sorted by x*10+z so the order the tiles are found in does not matter;
        // (2,1) keys 21 and (3,1) keys 31. The key stays unique while z is below 10.
        Assert.Equal(expected.OrderBy(a => a.x * 10 + a.z), marked.OrderBy(a => a.x * 10 + a.z));
        Assert.Equal(5, Host.Find("Hint").Count);
        // the hint block rolled the first five steps onto the fifth tile
        var last = Find("Map").GetComponentsInChildren<TileObject>().Single(t => t.ObjModel.TileAddress == expected[4]).transform.position;
        var ghost = Find("HintPlayer").transform.position;
        // Compares only x and z, within 0.1, so any height difference between the hint block and
        // the tile is ignored.
        Assert.True(Math.Abs(last.x - ghost.x) < 0.1 && Math.Abs(last.z - ghost.z) < 0.1, ghost + " should be over " + last);

        // 70 coins is below the doubled cost of 100, so the no-coin popup opens.
        Run("tap HintButton");
        Assert.NotNull(Find("HintNoCoinEN"));
        // the next hint shows the last two steps, and then there is none left to buy
        UserData.Coin = 100;
        // 100 coins buys the second hint. It adds the two remaining steps for 7 marks in all, and
        // with no steps left the button turns off.
        Run("tap HintClose", "tap HintButton", "tap HintOk", "wait 2");
        Assert.Equal(0, UserData.Coin);
        Assert.Equal(7, Host.Find("Hint").Count);
        Assert.EndsWith("button off", Shown("HintButton"));
    }

    [Fact]
    public void TheHintPopupFollowsTheCoinsAndTheLanguage()
    {
        var names = new[] { "HintJP", "HintEN", "HintNoCoinJP", "HintNoCoinEN" };
        // Runs once per language. The suffix picks which of the four popup names must be the only
        // one present.
        Action<string> check = suffix =>
        {
            OpenStage(1);
            Run("tap HintButton");
            Assert.Equal(new[] { "HintNoCoin" + suffix }, names.Where(n => Find(n) != null));
            Run("tap HintClose");
            UserData.Coin = 50;
            Run("tap HintButton");
            Assert.Equal(new[] { "Hint" + suffix }, names.Where(n => Find(n) != null));
        };
        check("EN");
        // Keeps the previous value so that the finally block restores it for the tests that
        // follow.
        var language = Environment.GetEnvironmentVariable("UNITY_SYSTEM_LANGUAGE");
        try
        {
            Environment.SetEnvironmentVariable("UNITY_SYSTEM_LANGUAGE", "Japanese");
            // Start resets the statics and boots again so that the changed system language is
            // read; check then reopens stage 1 on the same prefs.
            Start();
            check("JP");
        }
        finally { Environment.SetEnvironmentVariable("UNITY_SYSTEM_LANGUAGE", language); }
    }

    [Fact]
    public void WithoutTheCoinsTheShopOpensOverTheGameAndItsBackButtonShowsThePopupAgain()
    {
        OpenStage(1);
        // With 0 coins, OK opens the shop: Select is loaded on top while Game stays the active
        // scene.
        Run("tap HintButton", "tap HintOk", "wait 0.5");
        Assert.Equal("Game", ActiveScene);
        Assert.True(Loaded("Select"));
        Assert.NotNull(Find("ShopOverlay"));
        // The absent ScrollView shows the shop overlay opens without the level pager, and the
        // absent HintPlayer shows no hint block was spawned.
        Assert.Null(Find("ScrollView"));
        Assert.Null(Find("HintPlayer"));

        UserData.Coin = 50;
        // Back unloads Select and, now that 50 coins are there, shows the English buy popup.
        Run("tap ShopBack", "wait 0.5");
        Assert.False(Loaded("Select"));
        Assert.NotNull(Find("HintEN"));
    }

    // ---- 8. tutorial ----

    [Fact]
    public void TheTutorialRunsItsStepsThenReturnsToSelect()
    {
        // Two LeftButton taps reach the start page, and its StartHelp opens the tutorial in the
        // Game scene.
        Run("wait 1", "tap LoginOk", "tap LeftButton", "wait 0.5", "tap LeftButton", "wait 0.5", "tap StartHelp", "wait 1.25");
        Assert.Equal("Game", ActiveScene);
        var texts = new List<int>();
        var cells = new List<(double x, double z)>();
        for (int step = 1; step <= 9; step++)
        {
            // Every 2.5 s, records the highest-numbered HelpText that is visible, or 0 when none
            // is.
            texts.Add(Enumerable.Range(1, 6).Where(i => Find("HelpText" + i) != null).DefaultIfEmpty(0).Max());
            cells.Add(Cell());
            Run("wait 2.5");
        }
        Assert.Equal(new[] { 1, 2, 2, 3, 3, 4, 4, 5, 6 }, texts);
        // Turns each pair of successive cells into a direction: x rising is right and z falling is
        // down; no change gives a dash.
        var moves = cells.Zip(cells.Skip(1), (a, b) => b.x > a.x ? "right" : b.x < a.x ? "left" : b.z > a.z ? "up" : b.z < a.z ? "down" : "-");
        // The last pair shows no move, so the block stays on its last cell while the tutorial
        // ends.
        Assert.Equal(new[] { "down", "right", "up", "right", "down", "down", "right", "-" }, moves);
        Assert.Equal("Select", ActiveScene);
    }

    [Fact]
    public void AFirstPlayOfStageTwoRunsTheTutorialThenOpensStageTwo()
    {
        // tutorial: true leaves key_first_play unset, so choosing stage 2 runs the tutorial first.
        OpenStage(2, tutorial: true);
        Assert.NotNull(Find("HelpText1"));
        Assert.Null(Find("GameMenu"));
        // 24 s covers the tutorial. Stage 2 is then built with 11 floor tiles and its game menu
        // shown.
        Run("wait 24");
        Assert.Equal("Game", ActiveScene);
        Assert.Null(Find("Tutorial"));
        Assert.NotNull(Find("GameMenu"));
        Assert.Equal(2, MainManager.Instance.CurrentStage);
        Assert.Equal(11, Tiles());
    }

    // ---- 9. pause ----

    [Fact]
    public void PauseByTheButtonAndByTheBackgroundStopsTheGameUntilResume()
    {
        OpenStage(1);
        var start = Cell();
        Run("tap PauseButton");
        // Pausing sets timeScale to 0, and resuming must restore it to 1.
        Assert.Equal(0f, Time.timeScale);
        Assert.NotNull(Find("PauseCanvas"));
        Run("tap ResumeButton");
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(Find("PauseCanvas"));

        // Going to the background and back pauses too; the 0.5 s wait passes while time is
        // stopped.
        Run("background", "foreground", "wait 0.5");
        Assert.Equal(0f, Time.timeScale);
        Assert.NotNull(Find("PauseCanvas"));
        Run("tap ResumeButton", "swipe right", "wait 0.4");
        // After resuming, a roll moves exactly one cell, so the pause did not shift the block.
        Assert.Equal((start.x + 1, start.z), Cell());
    }

    [Fact]
    public void ThePauseOverlaysButtonsFlipVibrationAndLeaveForTheStagesWithTimeRunning()
    {
        OpenStage(1);
        Run("tap PauseButton", "tap VibrateToggle");
        Assert.False(UserData.IsVibrate);
        // Turning vibration off dims the toggle to half alpha.
        Assert.Equal(0.5f, Find("VibrateToggle").GetComponent<UISprite>().color.a);
        Run("tap VibrateToggle");
        Assert.True(UserData.IsVibrate);
        Run("tap ToSelect", "wait 0.5");
        Assert.Equal("SelectStage", ActiveScene);
        // Leaving for the stage list from the pause screen must restore timeScale to 1.
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void ThePauseOverlaysHelpStartsTheTutorial()
    {
        OpenStage(1);
        Run("tap PauseButton", "tap Help", "wait 0.5");
        var start = Cell();
        Assert.NotNull(Find("HelpText1"));
        // the tutorial's first roll (down) comes 2.5 s in; HelpButton leaves timeScale at 0 (reported)
        Run("wait 2.5");
        // One cell down from where Help started, so z drops by 1.
        Assert.Equal((start.x, start.z - 1), Cell());
    }

    // ---- the rules ----

    /// <summary>Level 3 stage 2: a 1×2×1 block, two goal tiles at x 5, z 1 and 2.</summary>
    [Fact]
    public void OnlyEveryBottomCellOnAGoalAsManyAsTheGoalsEndsTheStage()
    {
        OpenStage(2, 3);
        var steps = Steps(3, 2);
        // after step 4 it stands on one of the two goals (its cells all on goals, too few)
        foreach (var move in steps.Take(4)) Roll(move);
        // The 3 s wait gives a goal check time to load Result; Result must still be absent.
        Run("wait 3");
        Assert.False(Loaded("Result"));
        // after step 8 it lies with one cell on a goal and one off (as many cells as goals)
        foreach (var move in steps.Skip(4).Take(4)) Roll(move);
        Run("wait 3");
        Assert.False(Loaded("Result"));
    }

    public static IEnumerable<object[]> ShippedStages()
    {
        foreach (var file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources"), "stage_*.json", SearchOption.AllDirectories))
        {
            // Level comes from the folder name, so level_3 gives 3. Stage comes from the file
            // name, so stage_12 gives 12. Only stages 1 to 4 are kept.
            int level = int.Parse(Path.GetFileName(Path.GetDirectoryName(file)).Substring("level_".Length));
            int stage = int.Parse(Path.GetFileNameWithoutExtension(file).Substring("stage_".Length));
            if (stage >= 1 && stage <= 4) yield return new object[] { level, stage };  // the hand-made ones and a placeholder
        }
    }

    [Theory]
    [MemberData(nameof(ShippedStages))]
    public void EveryShippedStageIsSolvedByItsOwnSteps(int level, int stage)
    {
        // Unlocking up to the stage makes its list item tappable; for stage 4, a start's unlock of
        // 3 would not reach it.
        PlayerPrefs.SetInt("key_unlock_stage_" + level, stage);
        OpenStage(stage, level);
        Assert.Equal((level, stage), (MainManager.Instance.CurrentLevel, MainManager.Instance.CurrentStage));
        var steps = Steps(level, stage);
        // Every step but the last must leave the stage running; only the final step loads Result.
        foreach (var move in steps.Take(steps.Length - 1)) Roll(move);
        Run("wait 3");
        Assert.False(Loaded("Result"));
        Roll(steps.Last());
        Run("wait 3");
        Assert.True(Loaded("Result"));
    }

    [Fact]
    public void APlaceholderStageOpensFromTheListAfterStage3AndIsCleared()
    {
        // Clears stage 3 by its steps, then picks stage 4 from the list; stage 4 has 3 floor
        // tiles.
        OpenStage(3);
        foreach (var move in Steps(1, 3)) Roll(move);
        Run("wait 3", "tap StagesButton", "wait 1", "tap StageItem(Clone) 4", "wait 2");
        Assert.Equal(4, MainManager.Instance.CurrentStage);
        Assert.Equal(3, Tiles());
        Assert.NotNull(Find("Cell(Clone)"));
        foreach (var move in Steps(1, 4)) Roll(move);
        Run("wait 3");
        Assert.True(Loaded("Result"));
        Run("tap StagesButton", "wait 1");
        // Item 6 is open and item 7 locked, so clearing stage 4 unlocked stages up to 6.
        Assert.Contains("sprite stage_piece_on", Shown("StageItem(Clone)", 6));
        Assert.Contains("sprite stage_piece_off", Shown("StageItem(Clone)", 7));
    }

    [Fact]
    public void Stage100IsClearedAndNextLeadsToTheNextLevelsStage1()
    {
        // An unlock of 100 lets stage 100 open. After its clear, Next goes to level 2 stage 1,
        // whose label reads LEVEL 2.
        PlayerPrefs.SetInt("key_unlock_stage_1", 100);
        OpenStage(100);
        foreach (var move in Steps(1, 100)) Roll(move);
        Run("wait 3", "tap NextButton", "wait 2");
        Assert.Equal((2, 1), (MainManager.Instance.CurrentLevel, MainManager.Instance.CurrentStage));
        Assert.Equal("LEVEL 2", Find("LevelLabel1").GetComponent<UILabel>().text);
        foreach (var move in Steps(2, 1)) Roll(move);
        Run("wait 3");
        Assert.True(Loaded("Result"));
    }
}
