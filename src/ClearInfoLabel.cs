/*
 * Writes "cleared/LEVEL_MAX_STAGE" for one level into the attached UILabel, using the set Level
 * or, when that is 0, MainManager's current level.
 */
using UnityEngine;

public class ClearInfoLabel: MonoBehaviour {

	private int _level;
	
	public int Level {
		get {
			return _level;
		}
		set {
			_level = value;
		}
	}

	void Start () {
		UpdateClearInfo ();
	}

	public void UpdateClearInfo()
	{
		// 0 means unset, so it is replaced once and later calls reuse that level.
		if (_level == 0) 
		{
			_level = SingletonMonoBehaviour<MainManager>.Instance.CurrentLevel;	
		}
		int clearCount = SingletonMonoBehaviour<MainManager>.Instance.GetClearCountForLevel (_level);
		string content = string.Format ("{0}/{1}", clearCount, Define.LEVEL_MAX_STAGE);
		this.GetComponent<UILabel> ().text = content;
	}

}
