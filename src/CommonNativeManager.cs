/*
 * Singleton owner of the shared CommonNativePlugin, whose AndroidJavaObject every plugin class
 * here reaches through CommonAndroidPlugin. It reacts to scene loads from SceneNavigator with
 * analytics events, a persisted play counter and a review prompt. It then refreshes ads for the
 * loaded scene through AdManager.
 */
using UnityEngine;

public class CommonNativeManager : SingletonMonoBehaviour<CommonNativeManager> {
    CommonNativePlugin _commonNativePlugin;

	/// <summary>
	/// Throws a NullReferenceException if read before Init has created _commonNativePlugin, so
	/// every other plugin depends on this singleton being initialised first.
	/// </summary>
	public AndroidJavaObject CommonAndroidPlugin {
        get {
            return _commonNativePlugin.AndroidPlugin;
        }
    }

    const string FLURRY_GAME_START_KEY = "T_GAME_START";
    const string FLURRY_PLAY_COUNT_KEY_FORMAT = "PLAY_COUNT:{0}";
    const string FLURRY_STAGE_CLEAR_KEY_FORMAT = "Lv_{0}_{1}Clear";

    protected override void Init() {
        base.Init();
        _commonNativePlugin = gameObject.AddComponent<CommonNativePlugin>();
        _commonNativePlugin.Init();

        SingletonMonoBehaviour<SceneNavigator>.Instance.OnLoadedScene += OnLoadedScene;
    }

    /// <summary>
    /// sceneNo is compared with SceneNavigator's scene enum, and only Game and Result trigger
    /// reporting. Result also increments the persisted UserData.PlayCount before the milestone
    /// check reads it.
    /// </summary>
    void OnLoadedScene(int sceneNo) {
        Debug.Log("OnLoadedScene + " + sceneNo);
        if (sceneNo == (int)SceneNavigator.SceneEntity.SceneName.Game) {
            _commonNativePlugin.ReportToFlurry(FLURRY_GAME_START_KEY);
        } else if (sceneNo == (int)SceneNavigator.SceneEntity.SceneName.Result) {
            UserData.PlayCount++;
            ReportPlayCountToFlurryIfneeded();

            if (CacheData.Entity.IsNewRecored) {
                ShowReviewPopUp();
            }
        }

        // When application update when background !
        if (SingletonMonoBehaviour<SceneNavigator>.Instance.TitleCount != 0) {
            // The current scene name must be a key of AdManager's scene table, or the lookup
            // throws.
            SingletonMonoBehaviour<AdManager>.Instance.UpdateAdWithScene(SingletonMonoBehaviour<SceneNavigator>.Instance.CurrentSceneName);
        }
    }

    /// <summary>
    /// Reports only milestone counts: every count from 1 to 10, then multiples of 10 up to 100, of
    /// 100 up to 1000, of 1000 up to 10000 and of 10000 up to 100000. For example, 40 and 2000 are
    /// reported, 35 and 1500 are not, and nothing above 100000 is.
    /// </summary>
    void ReportPlayCountToFlurryIfneeded() {
        var playCount = UserData.PlayCount;
        if (playCount <= 10) {
            _commonNativePlugin.ReportToFlurry(string.Format(FLURRY_PLAY_COUNT_KEY_FORMAT, playCount));
        } else if (playCount <= 100 && playCount % 10 == 0) {
            _commonNativePlugin.ReportToFlurry(string.Format(FLURRY_PLAY_COUNT_KEY_FORMAT, playCount));
        } else if (playCount <= 1000 && playCount % 100 == 0) {
            _commonNativePlugin.ReportToFlurry(string.Format(FLURRY_PLAY_COUNT_KEY_FORMAT, playCount));
        } else if (playCount <= 10000 && playCount % 1000 == 0) {
            _commonNativePlugin.ReportToFlurry(string.Format(FLURRY_PLAY_COUNT_KEY_FORMAT, playCount));
        } else if (playCount <= 100000 && playCount % 10000 == 0) {
            _commonNativePlugin.ReportToFlurry(string.Format(FLURRY_PLAY_COUNT_KEY_FORMAT, playCount));
        }
    }

    /// <summary>
    /// Builds keys such as "Lv_2_5Clear" for level 2, stage 5.
    /// </summary>
    public void ReportClearStageNo(int level, int stageNo) {
        _commonNativePlugin.ReportToFlurry(string.Format(FLURRY_STAGE_CLEAR_KEY_FORMAT, level, stageNo));
    }

    // ===============================================================================================
    // Call to API native !

    public void ShowAppStoreInApp(int id) {
        _commonNativePlugin.ShowAppStoreInApp(id);
    }

    public void ShowCommonWeb() {
        _commonNativePlugin.ShowCommonWeb();
    }

    public void ShowReviewPopUp() {
        _commonNativePlugin.ShowReviewPopUp();
    }

    public void ShortVibrate() {
        _commonNativePlugin.ShortVibrate();
    }

    public void Vibrate() {
        _commonNativePlugin.Vibrate();
    }
}
