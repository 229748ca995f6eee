/*
 * Singleton wrapper over RankingPlugin for showing the leaderboard and submitting scores;
 * overloads without a ranking number use ranking 1. Float and decimal scores are multiplied by 100
 * so two decimals survive as an integer, e.g. 12.34 becomes 1234 after rounding in RankingPlugin.
 */
using System;
using UnityEngine;

public class RankingManager : SingletonMonoBehaviour<RankingManager> {
    RankingPlugin _rankingPlugin;

    /// <summary>
    /// Initialised with an empty handler, so ShowLeaderBoard can raise it without a null check;
    /// AdManager adds its leaderboard ad here.
    /// </summary>
    public event Action OnShowLeaderBoard = () => { };

    protected override void Init() {
        base.Init();
        _rankingPlugin = gameObject.AddComponent<RankingPlugin>();
        _rankingPlugin.Init();
    }

    public void ShowLeaderBoard() {
        _rankingPlugin.ShowLeaderBoard();
        OnShowLeaderBoard();
    }

    public void ReportScore(int rankingNo, int score) {
        _rankingPlugin.ReportScore(rankingNo, score);
    }

    public void ReportScore(int rankingNo, float score) {
        _rankingPlugin.ReportScore(rankingNo, score);
    }

    public void ReportScore(int score) {
        ReportScore(1, score);
    }

    public void ReportScore(float score) {
        ReportScore(1, score * 100);
    }

    public void ReportScore(decimal score) {
        ReportScore(1, (float)(score * 100));
    }
}
