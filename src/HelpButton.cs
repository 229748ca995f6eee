/*
 * Starts the help stage: it restores time scale to 1, marks first play done, sets the help and
 * current stage to 0, and loads "Game".
 */
using UnityEngine;
using DG.Tweening;

public class HelpButton : ButtonAssistant {

	// Use this for initialization
	void Start ()
	{

	}

	protected override void OnClick ()
	{
		base.OnClick ();
		Time.timeScale = 1;

		PlayerPrefs.SetInt ("key_first_play", 1);
		SingletonMonoBehaviour<MainManager>.Instance.CurrentStageForHelp = 0;
		SingletonMonoBehaviour<MainManager>.Instance.CurrentStage = 0;
		SingletonMonoBehaviour<SceneNavigator>.Instance.ReplaceScene ("Game");
	}
}
