/*
 * Shows the player's total cleared stages against a fixed 600, as "cleared/600", in the assigned
 * label at start.
 */
using UnityEngine;

public class AllClearInfoLabel : MonoBehaviour {
	public UILabel allClearLabel;

	void Start () 
	{
		int maxCount = 600;
		int clearCount = SingletonMonoBehaviour<MainManager>.Instance.GetAllClearCount();
		string content = string.Format ("{0}/{1}", clearCount, maxCount);
		allClearLabel.text = content;
	}

}
