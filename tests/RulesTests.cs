// The rules under the result and shop: MainManager's clear and hint strings, GameManager.End's
// unlocks and clear reports, the play-count reports and the shop's coin split.
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Calls the game's bookkeeping directly rather than solving boards. It covers MainManager's
/// per-level clear and hint strings, and GameManager.End's rules for unlocks, reports and opening
/// the next level. It also covers the play-count report thresholds and the shop's animated coin
/// addition. Clear sets the current level and stage, then calls Begin and End(true) in that order
/// while the board's own play keeps running. Reports are counted by matching the exact
/// reportToFlurry call text in the captured log.
/// </summary>
public class RulesTests : GameTest
{
    static MainManager Main { get { return MainManager.Instance; } }

    static string Zeros(int n, int one = 0)
    {
        // Builds a stored flag string: n flags joined by #, with flag number one set to 1.
        // Zeros(5, 2) is 0#1#0#0#0, and with one left at 0 every flag is 0.
        return string.Join("#", Enumerable.Range(1, n).Select(i => i == one ? "1" : "0"));
    }

    /// <summary>In a Game scene, ends a play of that stage as a clear (the board's own play is left running).</summary>
    void Clear(int level, int stage)
    {
        Main.CurrentLevel = level;
        Main.CurrentStage = stage;
        GameManager.Instance.Begin();
        GameManager.Instance.End(true);
    }

    static int Flurry(string log, string key)
    {
        return Regex.Matches(log, Regex.Escape("CommonPlugin.Call(reportToFlurry, " + key + ")")).Count;
    }

    [Fact]
    public void ClearAndHintStringsMarkTheirOwnStage()
    {
        // A first start writes 100 clear flags per level and 5 hint flags, one for each 20 stages.
        Assert.Equal(Zeros(100), PlayerPrefs.GetString("key_clear_stage_1"));
        Assert.Equal(Zeros(5), PlayerPrefs.GetString("key_hint_stage_6"));

        Main.updateStageClear(1, 5);
        // Stage 101 and level 7 are out of range and change nothing; level 7 gets no key at all.
        Main.updateStageClear(1, 101);
        Main.updateStageClear(6, 100);
        Main.updateStageClear(7, 1);
        Assert.Equal(Zeros(100, 5), PlayerPrefs.GetString("key_clear_stage_1"));
        Assert.Equal(Zeros(100, 100), PlayerPrefs.GetString("key_clear_stage_6"));
        Assert.False(PlayerPrefs.HasKey("key_clear_stage_7"));
        Assert.True(Main.IsStageClear(1, 5));
        Assert.False(Main.IsStageClear(1, 4) || Main.IsStageClear(1, 6) || Main.IsStageClear(2, 5) || Main.IsStageClear(7, 1));
        Assert.Equal(1, Main.GetClearCountForLevel(1));
        Assert.Equal(0, Main.GetClearCountForLevel(2));
        // Two clears in all: stage 5 of level 1 and stage 100 of level 6.
        Assert.Equal(2, Main.GetAllClearCount());

        // A hint flag sits on every 20th stage; IsStageHint is true while that flag is still unused.
        Assert.True(Main.IsStageHint(1, 20) && Main.IsStageHint(1, 100));
        Assert.False(Main.IsStageHint(1, 19) || Main.IsStageHint(1, 21) || Main.IsStageHint(7, 20));
        // Stage 40 maps to hint flag 2, which is 40 / 20. Stage 41 is not a multiple of 20 and
        // changes nothing.
        Main.updateStageHint(1, 40);
        Main.updateStageHint(1, 41);
        Assert.Equal(Zeros(5, 2), PlayerPrefs.GetString("key_hint_stage_1"));
        Assert.Equal(Zeros(5), PlayerPrefs.GetString("key_hint_stage_2"));
        Assert.False(Main.IsStageHint(1, 40));
        Assert.True(Main.IsStageHint(1, 60) && Main.IsStageHint(2, 40));
    }

    [Theory]
    [InlineData(1, 4, 6, true)]      // to the end of the next block of three; every clear of level 1 up to stage 20 is reported
    [InlineData(1, 21, 24, false)]
    [InlineData(2, 10, 12, true)]    // every 10th stage of any level is reported
    [InlineData(2, 11, 12, false)]
    [InlineData(3, 99, 100, false)]  // the cap at 100
    public void EndUnlocksToTheNextBlockOfThreeAndReportsTheClear(int level, int stage, int unlocked, bool reported)
    {
        OpenStage(1);
        TakeLog();
        // Clearing stage 4 unlocks through 6, the end of the block 4 to 6. From stage 99 the next
        // block would pass 100, so the unlock stops at 100.
        Clear(level, stage);
        Assert.Equal(unlocked, PlayerPrefs.GetInt("key_unlock_stage_" + level));
        Assert.True(Main.IsStageClear(level, stage));
        Assert.Equal(reported ? 1 : 0, Flurry(TakeLog(), "Lv_" + level + "_" + stage + "Clear"));
    }

    [Fact]
    public void EndKeepsAHigherUnlockSkipsAReplayAndOpensTheNextLevelAt25Clears()
    {
        OpenStage(1);
        PlayerPrefs.SetInt("key_unlock_stage_1", 50);
        PlayerPrefs.DeleteKey("key_unlock_stage_2");
        // Marks stages 4 to 27 as cleared, 24 clears, so clearing stage 28 brings level 1 to 25.
        for (int s = 4; s <= 27; s++) Main.updateStageClear(1, s);
        TakeLog();

        // Stage 4 is already cleared, so the unlock of 50 is kept and no report is sent.
        Clear(1, 4);
        Assert.Equal(50, PlayerPrefs.GetInt("key_unlock_stage_1"));
        Assert.Equal(0, Flurry(TakeLog(), "Lv_1_4Clear"));
        Assert.False(PlayerPrefs.HasKey("key_unlock_stage_2"));

        Clear(1, 28);
        Assert.Equal(25, Main.GetClearCountForLevel(1));
        // At 25 clears, level 2 opens with 3 stages, and level 1's higher unlock stays.
        Assert.Equal(3, PlayerPrefs.GetInt("key_unlock_stage_2"));
        Assert.Equal(50, PlayerPrefs.GetInt("key_unlock_stage_1"));
    }

    [Theory]
    [InlineData(10, true)]
    [InlineData(11, false)]
    [InlineData(20, true)]
    [InlineData(110, false)]
    [InlineData(200, true)]
    [InlineData(2000, true)]
    [InlineData(20000, true)]
    [InlineData(110000, false)]
    public void ResultReportsThePlayCountAtItsThresholds(int count, bool reported)
    {
        OpenStage(1);
        // Set one below the count so the clear brings it there; 9 becomes 10.
        UserData.PlayCount = count - 1;
        TakeLog();
        Clear(1, 1);
        Run("wait 3");
        Assert.NotNull(Find("NextButton"));
        Assert.Equal(count, UserData.PlayCount);
        var log = TakeLog();
        Assert.Equal(reported ? 1 : 0, Flurry(log, "PLAY_COUNT:" + count));
        // Exactly one play-count report of any value when the count is a threshold, and none
        // otherwise.
        Assert.Equal(reported ? 1 : 0, Regex.Matches(log, @"reportToFlurry, PLAY_COUNT").Count);
    }

    [Theory]
    [InlineData(50)]
    [InlineData(900)]
    [InlineData(5000)]
    [InlineData(24000)]
    public void ShopCoinPiecesAddUpToTheAmount(int amount)
    {
        Run("wait 1", "tap LoginOk", "tap LeftButton", "wait 0.5");
        Find("Shop").GetComponent<ShopController>().AddCoinWithAnim(amount);
        Run("wait 0.3");
        // At 0.3 s the coins are only partly added; after 3 s more the pieces must sum to the full
        // amount.
        Assert.True(UserData.Coin < amount);
        Run("wait 3");
        Assert.Equal(amount, UserData.Coin);
        Assert.Equal(amount.ToString(), Find("CoinLabel").GetComponent<UILabel>().text);
    }
}
