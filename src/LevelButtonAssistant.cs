/*
 * Level page button. At start it takes its level number from the parent PageObject and sets its
 * label and sprites from it. Each click handler acts only when its page is the one StageScrollView
 * shows. Level and vibrate clicks store the level in MainManager and open "SelectStage", and they
 * refuse levels above Define.LEVEL_COUNT. The help click opens the help stage in "Game".
 */
using UnityEngine;

public class LevelButtonAssistant : ButtonAssistant
{
	[SerializeField]
	private StageScrollView _stageScrollView;
	public UILabel _levelLabel;

	[HideInInspector]
	public int LevelIndex = 1;
	private bool _levelUnlock;
	private PageObject _pageObject;

	public bool LevelUnlock {
		get {
			return _levelUnlock;
		}
		set {
			_levelUnlock = value;
		}
	}

	void Start () 
	{
		_pageObject = GetComponentInParent<PageObject> ();
		// The page index is one higher than the level, so page 3 gives level 2, the text "LEVEL 2"
		// and sprite "stage_bg_2".
		LevelIndex = _pageObject.LevelIndex - 1;
		_levelLabel.text = string.Format ("LEVEL {0}",LevelIndex);
		this.GetComponent<UISprite>().spriteName = string.Format ("stage_bg_{0}",LevelIndex);
		this.GetComponent<UIButton>().normalSprite = string.Format ("stage_bg_{0}",LevelIndex);
		this.GetComponent<UIButton>().pressedSprite = string.Format ("stage_bg_{0}",LevelIndex);
		this.GetComponent<UIButton>().disabledSprite = string.Format ("stage_bg_{0}",LevelIndex);
	}

	public void LevelButtonClick()
	{
		// Taps are ignored unless this page, minus one, equals the scroll view's CurrentPageIndex,
		// so off-centre pages stay inert.
		if(_pageObject.LevelIndex - 1 != _stageScrollView.CurrentPageIndex)
		{
			return;
		}

		if(LevelIndex > Define.LEVEL_COUNT)
		{
			return;
		}

		base.OnClick ();
		SingletonMonoBehaviour<MainManager>.Instance.CurrentLevel = LevelIndex;
		SingletonMonoBehaviour<SceneNavigator>.Instance.ReplaceScene ("SelectStage");
	}

	public void HelpButtonClick()
	{
		if(_pageObject.LevelIndex - 1 != _stageScrollView.CurrentPageIndex)
		{
			return;
		}

		base.OnClick ();

		// These are the same steps as HelpButton: first play is marked, and the help and current
		// stage are both set to 0.
		PlayerPrefs.SetInt ("key_first_play", 1);
		SingletonMonoBehaviour<MainManager>.Instance.CurrentStageForHelp = 0;
		SingletonMonoBehaviour<MainManager>.Instance.CurrentStage = 0;
		SingletonMonoBehaviour<SceneNavigator>.Instance.ReplaceScene ("Game");
	}

	public void VibrateButtonClick()
	{
		if(_pageObject.LevelIndex - 1 != _stageScrollView.CurrentPageIndex)
		{
			return;
		}

		if(LevelIndex > Define.LEVEL_COUNT)
		{
			return;
		}

		base.OnClick ();
		SingletonMonoBehaviour<MainManager>.Instance.CurrentLevel = LevelIndex;
		SingletonMonoBehaviour<SceneNavigator>.Instance.ReplaceScene ("SelectStage");
	}

}
