/*
 * Runs the base button handling, then replaces the current scene with "Select".
 */
using UnityEngine;

public class BackToLevelAssistant : ButtonAssistant 
{
	protected override void OnClick ()
	{
		base.OnClick ();
		SingletonMonoBehaviour<SceneNavigator>.Instance.ReplaceScene ("Select");
	}
}
