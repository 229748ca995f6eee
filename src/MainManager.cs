/*
 * Runs as a persistent singleton that is created before the first scene loads, and holds game
 * state shared across scenes. Init sets the frame rate and attaches the scene, audio and native
 * manager components under child objects. It also hooks saving to fade-outs, seeds per-level
 * PlayerPrefs records for unlock, clear and hint, and counts days since install for a login bonus.
 * Clear and hint records are strings of 0/1 flags joined by '#', one flag per stage or hint slot.
 * IsStageClear, updateStageClear, GetClearCountForLevel, IsStageHint and updateStageHint each
 * split and rewrite that format.
 */
using System;
using UnityEngine;

/// <summary>　全シーンで参照するデータの読み込みを行うクラス　</summary>
public class MainManager : SingletonMonoBehaviour<MainManager>
{
    public static event Action<int> OnHintCoinChange = delegate (int a) { };

    // プロパティ
    private int _currentStageForHelp = 0;
    public int CurrentStageForHelp { get { return _currentStageForHelp; } set { _currentStageForHelp = value; } }
    private int _currentStage = 1;
    public int CurrentStage { get { return _currentStage; } set { _currentStage = value; } }
    private int _currentLevel = 1;
    public int CurrentLevel { get { return _currentLevel; } set { _currentLevel = value; } }
    private int _rewardVideoIndex = 1;
    public int RewardVideoIndex { get { return _rewardVideoIndex; } set { _rewardVideoIndex = value; } }
    private int _loginBonusDay = 0;
    public int LoginBonusDay { get { return _loginBonusDay; } set { _loginBonusDay = value; } }
    private bool _isGoToShop = false;
    public bool IsGoToShop { get { return _isGoToShop; } set { _isGoToShop = value; } }
    private bool _isUpdateHintPoint = false;
    public bool IsUpdateHintPoint { get { return _isUpdateHintPoint; } set { _isUpdateHintPoint = value; } }
    private int _hintCoin = 50;
    /// <summary>
    /// Every assignment raises OnHintCoinChange, even when the value does not change.
    /// </summary>
    public int HintCoin { get { return _hintCoin; } set { _hintCoin = value; OnHintCoinChange(value); } }
    private bool _isShowResultVideo = false;
    public bool IsShowResultVideo { get { return _isShowResultVideo; } set { _isShowResultVideo = value; } }
    private bool _isInitGridComplete = false;
    public bool IsInitGridComplete { get { return _isInitGridComplete; } set { _isInitGridComplete = value; } }
    private string _shopButtonSceneName = "Game";
    public string ShopButtonSceneName { get { return _shopButtonSceneName; } set { _shopButtonSceneName = value; } }
    private int _colorIndex = 0;
    public int ColorIndex { get { return _colorIndex; } set { _colorIndex = value; } }

    /// <summary>　起動時に自身を生成し、シーンを遷移させても破棄しないようにする。　</summary>
    [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
    static void CreateSelf() { new GameObject("MainManager", typeof(MainManager)); }

    protected override void Init()
    {
        base.Init();

        // Keeps this object, and the child objects created below, alive across scene loads.
        DontDestroyOnLoad(gameObject);

        Time.timeScale = 1f;

        // 60FPSにする
        Application.targetFrameRate = 60;

        // シーン遷移用のオブジェクト
        var sceneNavigator = gameObject.CreateChild("SceneNavigator");
        sceneNavigator.AddComponent<SceneNavigator>();

        // sound関連
        var audioManager = gameObject.CreateChild("AudioManager");
        audioManager.AddComponent<BGMManager>();
        audioManager.AddComponent<SEManager>();

        // native関連
        var nativeManager = gameObject.CreateChild("NativeManager");
        nativeManager.AddComponent<CommonNativeManager>();
        nativeManager.AddComponent<RankingManager>();
        nativeManager.AddComponent<ShareManager>();
        nativeManager.AddComponent<AdManager>();
        nativeManager.AddComponent<LanguageHelper>();
        nativeManager.AddComponent<IAPController>();
        // This relies on the SceneNavigator component added above. From then on, UserData.Save
        // runs each time a fade-out finishes, before the next scene loads.
        var navi = SingletonMonoBehaviour<SceneNavigator>.Instance;
        // Save Data when scene change 
        navi.OnFinishedFadeOut += UserData.Save;
        // Builds the default clear record as Define.LEVEL_MAX_STAGE zeros joined by '#'; with 4
        // stages, that is 0#0#0#0.
        string ALL_STAR_DATA = String.Empty;
        for (int i = 0; i < Define.LEVEL_MAX_STAGE; i++)
        {
            string starData = String.Empty;
            if (i == 0)
            {
                starData = "0";
            }
            else
            {
                starData = "#0";
            }
            ALL_STAR_DATA += starData;
        }

        // The hint record has five slots, which gives 0#0#0#0#0.
        int flashCount = 5;
        string ALL_FLASH_DATA = String.Empty;
        for (int i = 0; i < flashCount; i++)
        {
            string starData = String.Empty;
            if (i == 0)
            {
                starData = "0";
            }
            else
            {
                starData = "#0";
            }
            ALL_FLASH_DATA += starData;
        }

        for (int i = 1; i <= Define.LEVEL_COUNT; i++)
        {
            string key = string.Format("key_unlock_stage_{0}", i);
            int value = PlayerPrefs.GetInt(key, 0);
            // A level is seeded only while its unlock value is 0. It then gets 3 unlocked stages
            // and all-0 clear and hint records, and any existing progress is left alone.
            if (value == 0)
            {
                PlayerPrefs.SetInt(key, 3);
                string clearKey = string.Format("key_clear_stage_{0}", i);
                PlayerPrefs.SetString(clearKey, ALL_STAR_DATA);

                string hintKey = string.Format("key_hint_stage_{0}", i);
                PlayerPrefs.SetString(hintKey, ALL_FLASH_DATA);
            }
        }

        // Reading InstallDateKey assumes the first-launch branch below has already written it and
        // RetentionCountKey.
        if (PlayerPrefs.HasKey("InstallDateKey"))
        {
            int previousRetentionCount = PlayerPrefs.GetInt("RetentionCountKey");

            DateTime currentTime = DateTime.Now;
            // The install time is stored as DateTime.ToBinary text and read back through
            // Convert.ToInt64 and FromBinary.
            long installDateBinary = Convert.ToInt64(PlayerPrefs.GetString("InstallDateKey"));
            DateTime installDate = DateTime.FromBinary(installDateBinary);

            TimeSpan range = currentTime.Subtract(installDate);
            // Counts whole days since install, so 2.7 days gives 2. Math.Abs also turns a clock
            // set before the install time into a positive count.
            int checkRetentionCount = Math.Abs((int)range.TotalDays);

            // A bonus day (count + 1) is set only when the count exceeds the last saved one, so it
            // fires once for each new day. Otherwise _loginBonusDay stays 0.
            if (checkRetentionCount > previousRetentionCount)
            {
                _loginBonusDay = checkRetentionCount + 1;
                PlayerPrefs.SetInt("RetentionCountKey", checkRetentionCount);
                SingletonMonoBehaviour<AdManager>.Instance.ReportRetentionCount(checkRetentionCount);
            }  
        }
        else
        {
            // On first launch, the bonus day is 1 and the saved retention count starts at 0.
            _loginBonusDay = 1;
            PlayerPrefs.SetInt("RetentionCountKey", 0);
            PlayerPrefs.SetString("InstallDateKey", DateTime.Now.ToBinary().ToString());
        }
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        // Saves when the app goes into pause, not when it resumes.
        if (pauseStatus)
        {
            UserData.Save();
        }
    }

    private void OnApplicationQuit()
    {
        UserData.Save();
    }


    /// <summary>
    /// Stage numbers are 1-based, so stage 3 reads the third '#' field. Any value other than "0"
    /// counts as cleared, and a missing record or an out-of-range stage gives false.
    /// </summary>
    public bool IsStageClear(int level, int stageIndex)
    {
        string key = string.Format("key_clear_stage_{0}", level);
        string starData = PlayerPrefs.GetString(key, string.Empty);
        if (starData != string.Empty)
        {
            string[] allStar = starData.Split('#');
            for (int j = 0; j < allStar.Length; j++)
            {
                if (stageIndex == (j + 1))
                {
                    string star = allStar[j];
                    if (star == "0")
                        return false;
                    else
                        return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Sets the stage's field to "1" and joins the fields again with '#', keeping the record's
    /// length; 0#0#0 with stage 2 becomes 0#1#0. An out-of-range stage rewrites the record
    /// unchanged, and a missing record is not created.
    /// </summary>
    public void updateStageClear(int level, int stageIndex)
    {
        string key = string.Format("key_clear_stage_{0}", level);
        string starData = PlayerPrefs.GetString(key, string.Empty);
        string updateStar = string.Empty;
        if (starData != string.Empty)
        {
            string[] allStar = starData.Split('#');
            for (int j = 0; j < allStar.Length; j++)
            {
                if (stageIndex == (j + 1))
                {
                    allStar[j] = "1";
                }
            }

            for (int j = 0; j < allStar.Length; j++)
            {
                string star = string.Empty;
                if (j == 0)
                {
                    star = allStar[j];
                }
                else
                {
                    star = string.Format("#{0}", allStar[j]);
                }
                updateStar += star;
            }
            PlayerPrefs.SetString(key, updateStar);
        }
    }

    /// <summary>
    /// Counts only fields equal to "1", while IsStageClear treats any field other than "0" as
    /// cleared.
    /// </summary>
    public int GetClearCountForLevel(int level)
    {
        string key = string.Format("key_clear_stage_{0}", level);
        string starData = PlayerPrefs.GetString(key, string.Empty);
        int clearCount = 0;
        if (starData != string.Empty)
        {
            string[] allStar = starData.Split('#');
            for (int j = 0; j < allStar.Length; j++)
            {
                string star = allStar[j];
                if (star == "1")
                    clearCount += 1;
            }
        }

        return clearCount;
    }

    public int GetAllClearCount()
    {
        int allClearCount = 0;
        // Levels are numbered 1 through Define.LEVEL_COUNT, matching the keys seeded in Init.
        for (int i = 1; i <= Define.LEVEL_COUNT; i++)
        {
            allClearCount += GetClearCountForLevel(i);
        }

        return allClearCount;
    }

    /// <summary>
    /// Hint slot j (1-based) belongs to stage j * Define.HINT_FLAG, and the result is true only
    /// while that slot is still "0". A stage that is not such a multiple gives false. Note that "0"
    /// means true here, the opposite of IsStageClear.
    /// </summary>
    public bool IsStageHint(int level, int stageIndex)
    {
        string key = string.Format("key_hint_stage_{0}", level);
        string starData = PlayerPrefs.GetString(key, string.Empty);
        if (starData != string.Empty)
        {
            string[] allStar = starData.Split('#');
            for (int j = 1; j <= allStar.Length; j++)
            {
                if (stageIndex == (j * Define.HINT_FLAG))
                {
                    string star = allStar[j - 1];
                    if (star == "0")
                        return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Marks the matching slot "1", so IsStageHint returns false for that stage afterward. The
    /// record is rejoined with '#' in the same way as updateStageClear.
    /// </summary>
    public void updateStageHint(int level, int stageIndex)
    {
        string key = string.Format("key_hint_stage_{0}", level);
        string starData = PlayerPrefs.GetString(key, string.Empty);
        string updateStar = string.Empty;
        if (starData != string.Empty)
        {
            string[] allStar = starData.Split('#');
            for (int j = 1; j <= allStar.Length; j++)
            {
                if (stageIndex == (j * Define.HINT_FLAG))
                {
                    allStar[j - 1] = "1";
                }
            }

            for (int j = 0; j < allStar.Length; j++)
            {
                string star = string.Empty;
                if (j == 0)
                {
                    star = allStar[j];
                }
                else
                {
                    star = string.Format("#{0}", allStar[j]);
                }
                updateStar += star;
            }
            PlayerPrefs.SetString(key, updateStar);
        }
    }
}
