/*
 * On click, after the base listeners, replaces the current scene with the scene named "Select"
 * through the SceneNavigator singleton.
 */
using UnityEngine;

public class BackTitleButtonAssistant: ButtonAssistant
{
    [SerializeField]
    private Location _location;

    public enum Location
    { 
        Game,
        Result,
        StageSelect
    }

    protected override void OnClick()
    {
        base.OnClick();
        SingletonMonoBehaviour<SceneNavigator>.Instance.ReplaceScene("Select");
    }
}
