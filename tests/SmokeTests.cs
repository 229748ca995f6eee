using Xunit;

public class SmokeTests : GameTest
{
    [Fact]
    public void StageOneIsPlayedBySwipesToTheResult()
    {
        OpenStage(1);
        Assert.Equal("Game", ActiveScene);
        foreach (var move in new[] { "right", "right", "down", "down", "right", "right", "down" }) Run("swipe " + move, "wait 0.5");
        Run("wait 3");
        Assert.NotNull(Find("NextButton"));
        Restart();
        Assert.True(MainManager.Instance.IsStageClear(1, 1));
    }
}
