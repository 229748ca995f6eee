/*
 * Thin bridge from AdManager to native Android code: each method calls a Java method by name on
 * the AndroidJavaObject exposed by CommonNativeManager, boxing any arguments into an object array.
 * None of its methods use an object of its own. Its Init passes an empty class name, unlike
 * CommonNativePlugin, which passes "CommonPlugin". CommonNativeManager must therefore be
 * initialised before any of these methods runs.
 */
using UnityEngine;

public class AdPlugin : NativePlugin {
    public void Init() {
        Init(null, string.Empty);
    }

    /// <summary>
    /// scene is the number from AdManager's SCENE_NO_DICT_FOR_AD, e.g. 2 for Result or 10000 for
    /// the pause pseudo-scene.
    /// </summary>
    public void UpdateAdByScene(int scene) {
        Debug.Log("UpdateAdByScene : " + scene);
        SingletonMonoBehaviour<CommonNativeManager>.Instance.CommonAndroidPlugin.Call("updateAd", new object[] { scene });
    }

    public void ShowSplashAd(bool isFirst) {
        SingletonMonoBehaviour<CommonNativeManager>.Instance.CommonAndroidPlugin.Call("showOptionalAd", new object[] { isFirst });
    }

    /// <summary>
    /// AdManager.Start subscribes this to RankingManager.OnShowLeaderBoard, so it runs right after
    /// each leaderboard is shown.
    /// </summary>
    public void AddAdToLeaderBoard() {
        Debug.Log("AddAdToLeaderBoard");
        SingletonMonoBehaviour<CommonNativeManager>.Instance.CommonAndroidPlugin.Call("showOptionalAdRank", new object[] { });
    }

    public void ShowWallAd()
    {
        Debug.Log("ShowWallAd");
        SingletonMonoBehaviour<CommonNativeManager>.Instance.CommonAndroidPlugin.Call("showWallAd", new object[] { });
    }

	public void ShowVideoAd() {
        SingletonMonoBehaviour<CommonNativeManager>.Instance.CommonAndroidPlugin.Call("showRewardVideo", new object[] { });
    }

    /// <summary>
    /// Uses CallStatic, so canShowRewardVideo is resolved as a static method on the Java object's
    /// class, and its boolean result is returned unchanged.
    /// </summary>
    public bool IsCanShowVideoAd() {
        return SingletonMonoBehaviour<CommonNativeManager>.Instance.CommonAndroidPlugin.CallStatic<bool>("canShowRewardVideo", new object[] { });
    }

    public void HideAllAds() {
        SingletonMonoBehaviour<CommonNativeManager>.Instance.CommonAndroidPlugin.Call("hideAllAds", new object[] { });
    }

    public void ShowIndicator() {
        SingletonMonoBehaviour<CommonNativeManager>.Instance.CommonAndroidPlugin.Call("showIndicator", new object[] { });
    }

    public void HideIndicator() {
        SingletonMonoBehaviour<CommonNativeManager>.Instance.CommonAndroidPlugin.Call("hideIndicator", new object[] { });
    }

    /// <summary>
    /// Sends the count exactly as given; AdManager passes its SessionPlayCount.
    /// </summary>
    public void ReportSessionPlayCount(int playCount) {
        SingletonMonoBehaviour<CommonNativeManager>.Instance.CommonAndroidPlugin.Call("reportSessionPlayCount", new object[] { playCount });
    }

    public void ReportRetentionCount(int retentionCount) {
        SingletonMonoBehaviour<CommonNativeManager>.Instance.CommonAndroidPlugin.Call("reportRetentionCount", new object[] { retentionCount });
    }

    public void RestorePurchases() {
        SingletonMonoBehaviour<CommonNativeManager>.Instance.CommonAndroidPlugin.Call("restorePurchases", new object[] { });
    }

    public void BuyNoAd() {
        SingletonMonoBehaviour<CommonNativeManager>.Instance.CommonAndroidPlugin.Call("buyNoAd", new object[] { });
    }

    public void BuyCoin900() {
        SingletonMonoBehaviour<CommonNativeManager>.Instance.CommonAndroidPlugin.Call("buyCoin900", new object[] { });
    }

    public void BuyCoin5000() {
        SingletonMonoBehaviour<CommonNativeManager>.Instance.CommonAndroidPlugin.Call("buyCoin5000", new object[] { });
    }

    public void BuyCoin11000() {
        SingletonMonoBehaviour<CommonNativeManager>.Instance.CommonAndroidPlugin.Call("buyCoin11000", new object[] { });
    }

    public void BuyCoin24000() {
        SingletonMonoBehaviour<CommonNativeManager>.Instance.CommonAndroidPlugin.Call("buyCoin24000", new object[] { });
    }

    public void ShortVibrate() {
        SingletonMonoBehaviour<CommonNativeManager>.Instance.CommonAndroidPlugin.Call("shortVibrate", new object[] { });
    }
}
