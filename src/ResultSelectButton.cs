/*
 * Runs the base handling, then replaces the scene with "SelectStage".
 */
using UnityEngine;

public class ResultSelectButton : ButtonAssistant 
{

	protected override void OnClick ()
	{
		base.OnClick ();

		SingletonMonoBehaviour<SceneNavigator>.Instance.ReplaceScene ("SelectStage");
	}

}
