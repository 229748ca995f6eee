/*
 * Vibration helpers that do nothing when UserData.IsVibrate is off. Do routes to the native short
 * vibration through AdManager, while Vibrate uses Unity's Handheld.Vibrate directly.
 */
using UnityEngine;

public static class CustomVibration {

    public static void Do(EVibrationType type, bool fallback = false) {
        if (!UserData.IsVibrate) {
            Debug.Log("NO VIBRATE !!!");
            return;
        }
		SingletonMonoBehaviour<AdManager>.Instance.ShortVibrate();
    }

    public static void Vibrate() {
        if (UserData.IsVibrate) {
            Handheld.Vibrate();
        }
    }
}
