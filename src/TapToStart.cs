/// <summary>
/// On click, runs the base button handling and then replaces the current scene with "Select".
/// </summary>
public class TapToStart : ButtonAssistant {

    protected override void OnClick() {
        base.OnClick();

        SingletonMonoBehaviour<SceneNavigator>.Instance.ReplaceScene("Select");
    }
}
