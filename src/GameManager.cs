/*
 * Tracks one play's score and running state, and turns the end of play into saved progress and a
 * scene change. In Start, for game types other than Mini, the current stage scene is loaded
 * additively if Start runs in the Game scene; otherwise the stage number is read from a scene
 * named StageN. Begin marks play as running. End acts once per play: it raises OnGameEnd, updates
 * the high score and ranking, writes unlock and clear records through PlayerPrefs and MainManager,
 * and caches the result. After 2.5 seconds it hides the HUD and adds the Result scene.
 */
using System;
using UnityEngine;

public class GameManager : SingletonMonoBehaviour<GameManager>
{
    /// <summary>　ゲーム終了時に通知を送る　　引数：クリアがどうか　</summary>
    public event Action<bool> OnGameEnd = delegate (bool a) { };
    /// <summary>　スコアが変更された時に、スコアを送る　　引数：スコア　</summary>
    public event Action<int> OnChangeScore = delegate (int a) { };

    /// <summary>　プレイ中かどうか　</summary>
    private bool _isPlayingGame = false;
    public bool IsPlayingGame { get { return _isPlayingGame; } }

    protected override void Init()
    {
        base.Init();

        // Init leaves play stopped, so End does nothing until Begin has been called.
        _isPlayingGame = false;

        // ゲームクリアフラグ初期化
        CacheData.Entity.IsClear = false;
    }

    [SerializeField] private GameObject _gameMenu;
    [SerializeField] private GameObject _levelLabel1;
    [SerializeField] private GameObject _levelLabel2;
    [SerializeField] private GameObject _coinGroup;

    public void Start()
    {
        if (UnityProjectSetting.Entity.GameType != GameType.Mini)
        {
            var currentSceneName = SingletonMonoBehaviour<SceneNavigator>.Instance.CurrentSceneName;
            if (currentSceneName == "Game")
            {
                SingletonMonoBehaviour<SceneNavigator>.Instance.AddScene("Stage" + CacheData.Entity.StageNo);
            }
            else
            {
                // Takes the text after the Stage prefix, so a scene named Stage12 gives StageNo
                // 12. A name that is not Stage followed by a number makes this line throw.
                CacheData.Entity.StageNo = int.Parse(currentSceneName.Substring("Stage".Length));
            }
        }
    }

    // スコアはGameManagerに集約する
    private int _score = 0;

    public void AddScore(int score)
    {
        _score += score;
        // Listeners receive the running total, not the amount just added.
        OnChangeScore(_score);
    }

    /// <summary>　ゲーム開始処理　</summary>
    public void Begin()
    {
        _isPlayingGame = true;
    }

    /// <summary>　ゲーム終了処理　　引数: クリアしたかどうか　</summary>
    public void End(bool isClear)
    {
        // プレイ中でなければ何もしない
        if (!_isPlayingGame)
        {
            return;
        }

        // The flag is cleared first, so a second call to End returns early and nothing is saved
        // twice.
        _isPlayingGame = false;

        OnGameEnd(isClear);

        // One Level mode では、 現在のステージが StageNo、 それ以外はスコアで表示する
        if (UnityProjectSetting.Entity.GameType == GameType.LevelSelect)
        {
            // In LevelSelect, the stage number replaces the score: clearing stage 7 records 7, and
            // a failure records 0.
            _score = isClear ? CacheData.Entity.StageNo : 0;
        }

        // ハイスコア更新チェック
        int highScore = 0;
        if (UnityProjectSetting.Entity.GameType == GameType.ModeSelect)
        {
            var stage = CacheData.Entity.StageNo.ToString();
            // The per-stage high score is keyed by the stage number as a string, and it is 0 when
            // there is no entry yet.
            highScore = UserData.HighScoreDict.GetValueOrDefault(stage, 0);
            UserData.HighScoreDict[stage] = (_score > highScore) ? _score : highScore;

            SingletonMonoBehaviour<RankingManager>.Instance.ReportScore(CacheData.Entity.StageNo, _score);
        }
        else
        {
            highScore = UserData.HighScore;
            // セーブデータ更新
            UserData.HighScore = (_score > highScore) ? _score : highScore;

            // Rankingを登録
            SingletonMonoBehaviour<RankingManager>.Instance.ReportScore(_score);
        }

        // 今回プレイでのハイスコアを持つかどうか  どんな値にしろこの値は保存しなければ
        bool isNewRecored = _score > highScore;

        int curLevel = SingletonMonoBehaviour<MainManager>.Instance.CurrentLevel;
        int curStage = SingletonMonoBehaviour<MainManager>.Instance.CurrentStage;

        // unlock stage save
        string key = string.Format("key_unlock_stage_{0}", curLevel);
        int unlockStage = PlayerPrefs.GetInt(key, 0);

        // Rounds up to the next multiple of 3, always strictly above curStage. Stage 4 gives 3 - 1
        // + 4 = 6, and stage 6 gives 3 - 0 + 6 = 9. The result is capped at
        // Define.LEVEL_MAX_STAGE.
        int stepCount = 3;
        int stageRemainder = (curStage % stepCount);
        int computedStageNo = stepCount - stageRemainder + curStage;
        if (computedStageNo > Define.LEVEL_MAX_STAGE)
        {
            computedStageNo = Define.LEVEL_MAX_STAGE;
        }
        // The unlock value only grows, and this step runs whether or not isClear is true.
        if (unlockStage < computedStageNo)
        {
            PlayerPrefs.SetInt(key, computedStageNo);
        }

        // The clear record is also updated regardless of isClear, but only the first time a stage
        // is recorded.
        bool isStageClear = SingletonMonoBehaviour<MainManager>.Instance.IsStageClear(curLevel, curStage);
        if (isStageClear == false)
        {
            // The native report goes out only for level 1 stages up to 20, or for every tenth
            // stage in any level.
            if ((curLevel == 1 && curStage <= 20) || (curStage % 10 == 0))
            {
                SingletonMonoBehaviour<CommonNativeManager>.Instance.ReportClearStageNo(curLevel, curStage);
            }
            SingletonMonoBehaviour<MainManager>.Instance.updateStageClear(curLevel, curStage);
        }

        // The next level is opened with 3 stages once this level's clear count reaches
        // Define.LEVEL_UNLOCK_CONDITION, but only while that level's unlock value is still 0.
        if (curLevel < Define.LEVEL_COUNT)
        {
            var unlockKey = string.Format("key_unlock_stage_{0}", curLevel + 1);
            var unlockVal = PlayerPrefs.GetInt(unlockKey, 0);
            if (unlockVal == 0)
            {
                var clearCount = SingletonMonoBehaviour<MainManager>.Instance.GetClearCountForLevel(curLevel);
                if (clearCount >= Define.LEVEL_UNLOCK_CONDITION)
                {
                    PlayerPrefs.SetInt(unlockKey, 3);
                }
            }
        }

        // 最後のシーンを呼んで動かす
        CacheData.Entity.IsNewRecored = isNewRecored;         // ハイスコア記録
        // These cached values are what the Result scene can read after the scene change.
        CacheData.Entity.IsClear = isClear;                   // シーン移行前に結果を保存
        CacheData.Entity.CurrentScore = _score;               // 現在のスコア

        SingletonMonoBehaviour<BGMManager>.Instance.FadeOutBGM(string.Empty);

        var moveSceneMaxDelayTime = 2.5f;
        // This play is counted toward the ad session total right away, before the delayed scene
        // change.
        SingletonMonoBehaviour<AdManager>.Instance.SessionPlayCount++;
        // After the delay, the HUD objects are hidden and Result is loaded additively on top of
        // the open scenes.
        StartCoroutine(this.DelayMethod(moveSceneMaxDelayTime, () =>
        {
            _gameMenu.SetActive(false);
            _levelLabel1.SetActive(false);
            _levelLabel2.SetActive(false);
            _coinGroup.SetActive(false);
            SingletonMonoBehaviour<SceneNavigator>.Instance.AddScene("Result");
        }));
    }
}
