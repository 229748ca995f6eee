/*
 * After the base handling, asks any GameController in the scene to show its hint popup, then
 * unloads the "Select" scene.
 */
using UnityEngine;

public class BackToPrevScene : ButtonAssistant 
{
	protected override void OnClick ()
	{
		base.OnClick ();

		GameController gameController = GameObject.FindObjectOfType <GameController>();
		if (gameController != null) 
		{
			gameController.ShowHintPopup();
		}
		SingletonMonoBehaviour<SceneNavigator>.Instance.UnloadScene ("Select");
	}
}
