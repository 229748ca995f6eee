/*
 * Sends leaderboard display and score requests to the shared Android plugin; the display request
 * always passes 0.
 */
using UnityEngine;

public class RankingPlugin : NativePlugin {

    public void Init() {
        Init(null, string.Empty);
    }

    public void ShowLeaderBoard() {
        Debug.Log("ShowLeaderBoard");
        SingletonMonoBehaviour<CommonNativeManager>.Instance.CommonAndroidPlugin.Call("showLeaderBoard", new object[] { 0 });
    }

    public void ReportScore(int rankingNo, int currentScore) {
        Debug.Log(rankingNo + ", スコア:" + currentScore);
        SingletonMonoBehaviour<CommonNativeManager>.Instance.CommonAndroidPlugin.Call("reportScore", new object[] { rankingNo, currentScore });
    }

    /// <summary>
    /// Float scores are rounded with Mathf.RoundToInt, so both overloads send an int; an exact half
    /// such as 1234.5 rounds to the even 1234.
    /// </summary>
    public void ReportScore(int rankingNo, float currentScore) {
        Debug.Log(rankingNo + ", スコア:" + currentScore);
        SingletonMonoBehaviour<CommonNativeManager>.Instance.CommonAndroidPlugin.Call("reportScore", new object[] { rankingNo, Mathf.RoundToInt(currentScore) });
    }
}
