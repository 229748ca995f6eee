/*
 * Singleton facade that the game calls for ads, in-app purchases, analytics counts and vibration.
 * It forwards each request to an AdPlugin component that Init adds to its own GameObject. Ad
 * placement is driven by scene: a scene name is turned into a number through SCENE_NO_DICT_FOR_AD
 * and pushed to the native side, both on scene changes and once at Start. Result handlers such as
 * FinishedPlayingMovieAd, BuyCoinSuccess and RemoveAdsSuccess credit coins through whatever
 * ShopController or Roulette is in the loaded scene, or persist the no-ads flag.
 */
using System.Collections.Generic;
using UnityEngine;

public class AdManager : SingletonMonoBehaviour<AdManager> {

    AdPlugin _adPlugin;

    /// <summary>
    /// Starts true and becomes false at Start, when OnInitNative is called with "false"; only the
    /// exact string "true" makes it true.
    /// </summary>
    bool _isRevewing = true;
    public bool IsRevewing {
        get { return _isRevewing; }
    }

    const string TITLE_HELP_SCENE_NAME = "TITLE_HELP_SCENE_NAME";
    const string PAUSE_SCENE_NAME = "PAUSE_SCENE_NAME";
    /// <summary>
    /// Maps names to the numbers sent to the native ad code. TITLE_HELP_SCENE_NAME and
    /// PAUSE_SCENE_NAME are not real scenes; they give the title help and pause screens numbers of
    /// their own.
    /// </summary>
    static readonly Dictionary<string, int> SCENE_NO_DICT_FOR_AD = new Dictionary<string, int>() {
        {"Select",0 },
        {"Game",1 },
        {"Result",2 },
        {"SelectStage",3 },
        {TITLE_HELP_SCENE_NAME,1000 },
        {PAUSE_SCENE_NAME,10000 },
    };

    /// <summary>
    /// Only stored here; ReportSessionPlayCount sends its current value to the native side.
    /// </summary>
    int _sessionPlayCount;
    public int SessionPlayCount {
        get { return _sessionPlayCount; }
        set { _sessionPlayCount = value; }
    }

    /// <summary>
    /// Set to true by RemoveAdsSuccess and never cleared in this class.
    /// </summary>
    bool _isUpdateAdItem;
    public bool IsUpdateAdItem {
        get { return _isUpdateAdItem; }
        set { _isUpdateAdItem = value; }
    }

    /// <summary>
    /// Creates the AdPlugin on this GameObject so every other method can forward to it, then
    /// connects the Tenjin instance.
    /// </summary>
    protected override void Init() {
        base.Init();

        _adPlugin = gameObject.AddComponent<AdPlugin>();
        _adPlugin.Init();

        BaseTenjin tenjin = Tenjin.getInstance ("TENJIN_API_KEY");
        tenjin.Connect ();
    }

    /// <summary>
    /// Depends on Init having added the plugin. It hooks the leaderboard event so every leaderboard
    /// display also triggers its ad, then pushes the current scene's ad state with splash disabled.
    /// </summary>
    void Start() {
        if (!_adPlugin) {
            return;
        }

        SingletonMonoBehaviour<RankingManager>.Instance.OnShowLeaderBoard += _adPlugin.AddAdToLeaderBoard;

        OnInitNative("false");
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus) {
        } else {
            BaseTenjin tenjin = Tenjin.getInstance ("API_KEY");
            tenjin.Connect ();
        }
    }

    void OnInitNative(string isRevewing) {
        _isRevewing = isRevewing == "true";
        UpdateAdWithScene(SingletonMonoBehaviour<SceneNavigator>.Instance.CurrentSceneName, false);
        Debug.Log("OnInitNative : " + _isRevewing);
    }

    void ShowSplashAdIfNeeded(int sceneNo) {
        var allClearCount = MainManager.Instance.GetAllClearCount();
        if (allClearCount < 4) {
            return;
        }
        if (sceneNo != SCENE_NO_DICT_FOR_AD["Result"]) {
            return;
        }
    }

    public void ShowSplash(bool isFirst) {
        _adPlugin.ShowSplashAd(isFirst);
    }

    /// <summary>
    /// Looks the scene up by name, so a name missing from SCENE_NO_DICT_FOR_AD throws
    /// KeyNotFoundException; e.g. "Result" sends 2. canSplash is false only for the call from
    /// OnInitNative.
    /// </summary>
    public void UpdateAdWithScene(string sceneName, bool canSplash = true) {
        if (!_adPlugin) {
            return;
        }

        var sceneNo = SCENE_NO_DICT_FOR_AD[sceneName];
        _adPlugin.UpdateAdByScene(sceneNo);

        if (canSplash) {
            ShowSplashAdIfNeeded(sceneNo);
        }
    }

    public void UpdateAdWithTitleHelp() {
        UpdateAdWithScene(TITLE_HELP_SCENE_NAME, true);
    }

    /// <summary>
    /// Pausing switches ads to the pause number 10000; unpausing switches back to Game's 1.
    /// </summary>
    public void UpdateAdWithPause(bool isPause) {
        UpdateAdWithScene(isPause ? PAUSE_SCENE_NAME : "Game", true);
    }

    public void ShowWallAd() {
        _adPlugin.ShowWallAd();
    }

    /// <summary>
    /// Returns false when the plugin is missing instead of dereferencing it.
    /// </summary>
    public bool CanShowVideoAd() {
        if (!_adPlugin) {
            return false;
        }
        return _adPlugin.IsCanShowVideoAd();
    }

    public void ShowVideoAd() {
        Debug.Log("Call to show video ads !");
        _adPlugin.ShowVideoAd();
    }

    /// <summary>
    /// RewardVideoIndex picks the reward. Index 1 grants 50 coins, but only on the exact string
    /// "true". RouletteContinue hands the raw result string to the scene's Roulette. Any other
    /// index is ignored, and nothing happens if the needed component is not in the loaded scene.
    /// </summary>
    public void FinishedPlayingMovieAd(string isSuccess) {
        switch (MainManager.Instance.RewardVideoIndex) {
            case 1:
                if (isSuccess.Equals("true")) {
                    var shopController = FindObjectOfType<ShopController>();
                    if (shopController != null) {
                        shopController.AddCoinWithAnim(50);
                    }
                } else {
                    Debug.Log("Video ads is failed !");
                }
                break;
            case (int)EnumRewardVideo.RouletteContinue:
                var roulette = FindObjectOfType<Roulette>();
                if (roulette != null) {
                    roulette.FinishedPlayingMovieAd(isSuccess);
                }
                break;
        }
    }

    public void RestorePurchases() {
        _adPlugin.RestorePurchases();
    }

    public void BuyNoAd() {
        _adPlugin.BuyNoAd();
    }

    public void BuyCoin900() {
        _adPlugin.BuyCoin900();
    }

    public void BuyCoin5000() {
        _adPlugin.BuyCoin5000();
    }

    public void BuyCoin11000() {
        _adPlugin.BuyCoin11000();
    }

    public void BuyCoin24000() {
        _adPlugin.BuyCoin24000();
    }

    /// <summary>
    /// This and the fixed-amount coin variants below credit coins only through a ShopController
    /// found in the loaded scene; with none present they do nothing.
    /// </summary>
    public void BuyCoinSuccess(int coin) {
        var shopController = FindObjectOfType<ShopController>();
        if (shopController != null) {
            shopController.AddCoinWithAnim(coin);
        }
    }

    /// <summary>
    /// The flag is written before Save, so the no-ads state is persisted before the ads are hidden.
    /// </summary>
    public void RemoveAdsSuccess() {
        PlayerPrefs.SetInt("key_no_ads", 1);
        _isUpdateAdItem = true;
        PlayerPrefs.Save();
        HideAllAds();
    }

    public void ShowIndicator() {
        _adPlugin.ShowIndicator();
    }

    public void HideIndicator() {
        _adPlugin.HideIndicator();
    }

    public void HideAllAds() {
        _adPlugin.HideAllAds();
    }

    public void ReportSessionPlayCount() {
        _adPlugin.ReportSessionPlayCount(_sessionPlayCount);
    }

    public void ReportRetentionCount(int retentionCount) {
        _adPlugin.ReportRetentionCount(retentionCount);
    }

    public void BuyCoinSuccess900() {
        var shopController = FindObjectOfType<ShopController>();
        if (shopController != null) {
            shopController.AddCoinWithAnim(900);
        }
    }

    public void BuyCoinSuccess5000() {
        var shopController = FindObjectOfType<ShopController>();
        if (shopController != null) {
            shopController.AddCoinWithAnim(5000);
        }
    }

    public void BuyCoinSuccess11000() {
        var shopController = FindObjectOfType<ShopController>();
        if (shopController != null) {
            shopController.AddCoinWithAnim(11000);
        }
    }

    public void BuyCoinSuccess24000() {
        var shopController = FindObjectOfType<ShopController>();
        if (shopController != null) {
            shopController.AddCoinWithAnim(24000);
        }
    }

    public void ShortVibrate() {
        
        _adPlugin.ShortVibrate();
    }
}
