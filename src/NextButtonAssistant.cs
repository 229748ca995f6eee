/*
 * Advances play to the next stage, then to the next level's first stage, and returns to "Select"
 * after the last level.
 */
using UnityEngine;

public class NextButtonAssistant : ButtonAssistant 
{

	void Start ()
	{

	}

	protected override void OnClick ()
	{
		base.OnClick ();
		DoNextButton ();
	}

	private void DoNextButton()
	{
		int level = SingletonMonoBehaviour<MainManager>.Instance.CurrentLevel;
		int stage = SingletonMonoBehaviour<MainManager>.Instance.CurrentStage;

		// For example, stage 4 goes to 5; at the last stage of a level below LEVEL_COUNT, play
		// moves to stage 1 of the next level.
		if (stage < Define.LEVEL_MAX_STAGE) {
			SingletonMonoBehaviour<MainManager>.Instance.CurrentStage = stage + 1;
			SingletonMonoBehaviour<SceneNavigator>.Instance.ReplaceScene ("Game");
		} else {
			if (level < Define.LEVEL_COUNT) {

				SingletonMonoBehaviour<MainManager>.Instance.CurrentStage = 1;
				SingletonMonoBehaviour<MainManager>.Instance.CurrentLevel = level + 1;
				SingletonMonoBehaviour<SceneNavigator>.Instance.ReplaceScene ("Game");
			}
			else {
				SingletonMonoBehaviour<SceneNavigator>.Instance.ReplaceScene ("Select");
			}
		}

		// Once three or more stages are cleared overall, a splash ad is requested after the scene
		// change is issued.
		if (SingletonMonoBehaviour<MainManager>.Instance.GetAllClearCount() >= 3) 
		{
			SingletonMonoBehaviour<AdManager>.Instance.ShowSplash(true);
		}
	}

}
