/*
 * MonoBehaviour initialised with the "CommonPlugin" class name, whose Android object it exposes
 * through AndroidPlugin. Its other methods send analytics keys, open a localized web page, prompt
 * for a review and vibrate, each by calling a named Java method.
 */
using UnityEngine;

public class CommonNativePlugin : NativePlugin {
    const string ANDROID_CLASS_NAME = "CommonPlugin";

	public AndroidJavaObject AndroidPlugin {
        get {
            return _androidPlugin;
        }
    }

    public void Init() {
        Init(null, ANDROID_CLASS_NAME);
    }

    public void ShowAppStoreInApp(int id) {
        Debug.Log("ShowAppStoreInApp");
    }

    /// <summary>
    /// Calls go through the CommonNativeManager singleton rather than this instance's field, so
    /// they reach whichever plugin that singleton holds.
    /// </summary>
    public void ReportToFlurry(string key) {
        Debug.Log("ReportToFlurry : " + key);
        SingletonMonoBehaviour<CommonNativeManager>.Instance.CommonAndroidPlugin.Call("reportToFlurry", new object[] { key });
    }

    /// <summary>
    /// A Japanese system language gets the JPN page; every other language, including unknown, gets
    /// the USA page.
    /// </summary>
    public void ShowCommonWeb() {
        Debug.Log("ShowCommonWeb");
        var lang = Application.systemLanguage;
        if (lang == SystemLanguage.Japanese) {
            SingletonMonoBehaviour<CommonNativeManager>.Instance.CommonAndroidPlugin.Call("showCommonWebJPN", new object[] { });
        } else {
            SingletonMonoBehaviour<CommonNativeManager>.Instance.CommonAndroidPlugin.Call("showCommonWebUSA", new object[] { });
        }
    }

    public void ShowReviewPopUp() {
        Debug.Log("ShowReviewPopUp");
        SingletonMonoBehaviour<CommonNativeManager>.Instance.CommonAndroidPlugin.Call("showReviewPopup", new object[] { });
    }

    public void Vibrate() {
        Debug.Log("Vibrate");
        SingletonMonoBehaviour<CommonNativeManager>.Instance.CommonAndroidPlugin.Call("vibrate", new object[] { });
    }

    public void ShortVibrate() {
        Debug.Log("shortVibrate");
        SingletonMonoBehaviour<CommonNativeManager>.Instance.CommonAndroidPlugin.Call("shortVibrate", new object[] { });
    }
}
