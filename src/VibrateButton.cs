/*
 * Toggle button for the vibration setting. On start it shows the stored UserData.IsVibrate. Each
 * click flips the setting, stores it and restyles the button at full or half alpha.
 */
using UnityEngine;

public class VibrateButton : ButtonAssistant {
    void Start() {
        var isVibrate = UserData.IsVibrate;
        updateToggle(isVibrate);
    }

    void updateToggle(bool isVibrate) {
        UserData.IsVibrate = isVibrate;

        var alpha = isVibrate ? 1f : 0.5f;
        GetComponent<UISprite>().color = new Color(1f, 1f, 1f, alpha);
        GetComponent<UIButton>().defaultColor = new Color(1f, 1f, 1f, alpha);
        GetComponent<UIButton>().pressed = new Color(1f, 1f, 1f, alpha);
        GetComponent<UIButton>().hover = new Color(1f, 1f, 1f, alpha);
        GetComponent<UIButton>().UpdateColor(true);
    }

    /// <summary>
    /// The setting is flipped and stored before base.OnClick, so anything the base handler does
    /// runs with the new value already in place.
    /// </summary>
    protected override void OnClick() {
        var isVibrate = UserData.IsVibrate;
        isVibrate = !isVibrate;
        UserData.IsVibrate = isVibrate;

        updateToggle(isVibrate);

        base.OnClick();
    }
}
