/*
 * Leaves a game for "Select" only during the tutorial with help stage 0, and for "SelectStage" in
 * every other case.
 */
using UnityEngine;

public class BackToSelect : ButtonAssistant 
{

	[SerializeField]
	private GameController _gameController;

	protected override void OnClick ()
	{
		base.OnClick ();

		// _gameController must be assigned in the Inspector, because it is read whenever the help
		// stage is 0.
		if (SingletonMonoBehaviour<MainManager>.Instance.CurrentStageForHelp == 0 && _gameController.IsTutorial) {
			SingletonMonoBehaviour<SceneNavigator>.Instance.ReplaceScene ("Select");
		} else {
			SingletonMonoBehaviour<SceneNavigator>.Instance.ReplaceScene ("SelectStage");
		}
	}
}
