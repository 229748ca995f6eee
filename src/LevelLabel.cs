/*
 * Writes "LEVEL n" for MainManager's current level into the assigned label at start.
 */
using UnityEngine;

public class LevelLabel : MonoBehaviour {

	public UILabel levelLabel;

	void Start ()
	{

		int level = SingletonMonoBehaviour<MainManager>.Instance.CurrentLevel;
		string content = string.Format ("LEVEL {0}", level);
		levelLabel.text = content;

	}
}
