/*
 * Shows a dot as on or off by swapping its sprite name; the dot with DotIndex 0 starts on and
 * every other dot starts off.
 */
using UnityEngine;

public class DotObject : MonoBehaviour {
    public int DotIndex;
    void Start() {
        if (DotIndex == 0) {
            UpdateState(true);
        } else {
            UpdateState(false);
        }
    }

    // Update is called once per frame
    void Update() {

    }

    public void UpdateState(bool isOn) {
        string spriteName = "icon_dot_off";
        if (isOn) {
            spriteName = "icon_dot_on";
        }
        this.GetComponent<UISprite>().spriteName = spriteName;
    }
}
