/*
 * Stage tile in the stage list. At start it labels itself with StageNo, which must be set before
 * then. It takes a cleared, unlocked or locked look from MainManager's clear record and the unlock
 * number saved per level in PlayerPrefs. Only cleared or unlocked tiles respond, loading "Game"
 * with the chosen stage. Stages 1 to 3 on a first play are sent to the help stage instead.
 */
using UnityEngine;

public class StageItemButtonAssistant: ButtonAssistant
{
	private int _stageNo;
	private bool _isEnable;

	public UILabel _stageLabel;

	public int StageNo {
		get {
			return _stageNo;
		}
		set {
			_stageNo = value;
		}
	}

	void Start () 
	{
		// Three-digit stage numbers get a smaller font and no letter spacing, so they fit the
		// tile.
		if (_stageNo >= 100) {
			_stageLabel.fontSize = 38;
			_stageLabel.spacingX = 0;
		}
		_stageLabel.text = _stageNo.ToString ();

		bool isClear = SingletonMonoBehaviour<MainManager>.Instance.IsStageClear (SingletonMonoBehaviour<MainManager>.Instance.CurrentLevel, _stageNo);
		string unlockKey = string.Format("key_unlock_stage_{0}",SingletonMonoBehaviour<MainManager>.Instance.CurrentLevel);
		// The saved number is the highest unlocked stage for the current level. With no key it
		// reads 0, so only cleared stages stay playable.
		int unlockStageNo = PlayerPrefs.GetInt (unlockKey,0);
		if (isClear)
		{
			setClear ();
		}
		else if (_stageNo <= unlockStageNo) 
		{
			setUnlock(true);
		} 
		else
		{
			setUnlock(false);
		}

	}

	protected override void OnClick ()
	{

		if (_isEnable) {
			base.OnClick ();
			GotoGameScene ();
		}

	}

	private void GotoGameScene()
	{
		int firstPlay = PlayerPrefs.GetInt ("key_first_play", 0);
		if (_stageNo == 1 || _stageNo == 2 || _stageNo == 3) {
			// On the first play of stage 1, 2 or 3, the chosen number goes to CurrentStageForHelp
			// and the stage is set to 0. The saved flag makes this happen once.
			if(firstPlay == 0){

				PlayerPrefs.SetInt ("key_first_play", 1);
				SingletonMonoBehaviour<MainManager>.Instance.CurrentStageForHelp = _stageNo;
				SingletonMonoBehaviour<MainManager>.Instance.CurrentStage = 0;

			}else{
				SingletonMonoBehaviour<MainManager>.Instance.CurrentStage = _stageNo;
			}
		} else {
			SingletonMonoBehaviour<MainManager>.Instance.CurrentStage = _stageNo;
		}
		SingletonMonoBehaviour<SceneNavigator>.Instance.ReplaceScene ("Game");
	}

	public void setClear()
	{
		string spriteName = "stage_piece_clear";
		this.GetComponent<UISprite>().spriteName = spriteName;
		this.GetComponent<UIButton> ().hoverSprite = spriteName;
		this.GetComponent<UIButton> ().pressedSprite = spriteName;
		this.GetComponent<UIButton> ().normalSprite = spriteName;
		_stageLabel.color = new Color (75.0f / 255.0f, 75.0f / 255.0f, 75.0f / 255.0f, 1);
		_isEnable = true;
	}

	public void setUnlock(bool isUnLock)
	{
		if (isUnLock) {
			string spriteName = "stage_piece_on";
			this.GetComponent<UISprite>().spriteName = spriteName;
			this.GetComponent<UIButton> ().hoverSprite = spriteName;
			this.GetComponent<UIButton> ().pressedSprite = spriteName;
			this.GetComponent<UIButton> ().normalSprite = spriteName;
			_stageLabel.color = new Color (168.0f / 255.0f, 168.0f / 255.0f, 168.0f / 255.0f, 1);
			_isEnable = true;
		} else {

			string spriteName = "stage_piece_off";
			this.GetComponent<UISprite>().spriteName = spriteName;
			this.GetComponent<UIButton> ().hoverSprite = spriteName;
			this.GetComponent<UIButton> ().pressedSprite = spriteName;
			this.GetComponent<UIButton> ().normalSprite = spriteName;
			// Locked tiles show a half-transparent white label and are left disabled.
			_stageLabel.color = new Color (255.0f/ 255.0f, 255.0f/ 255.0f, 255.0f/ 255.0f, 0.5f);
			_isEnable = false;

		}
	}

	public void showHintBonus(bool isShow)
	{
		
	}
}
