/*
 * Shows the hint points stored in PlayerPrefs. It reads them at start and refreshes every
 * HintPointLabel when MainManager raises its update flag.
 */
using UnityEngine;

public class HintPointLabel : MonoBehaviour {

	public bool _isEnd;

	private int _updateCount;

	void Start () {
	
		UpdateHintPoint ();

	}

	public void UpdateHintPoint()
	{
		int point = PlayerPrefs.GetInt ("key_hint_point", 0);
		this.GetComponent<UILabel> ().text = string.Format ("{0}", point);
	}

	void Update()
	{

		if (SingletonMonoBehaviour<MainManager>.Instance.IsUpdateHintPoint) 
		{
			HintPointLabel[] hintPointLabels = FindObjectsOfType(typeof(HintPointLabel)) as HintPointLabel[];
			// The flag is cleared before the refresh, so only the first label whose Update sees it
			// does the work in that frame.
			SingletonMonoBehaviour<MainManager>.Instance.IsUpdateHintPoint = false;
			foreach(HintPointLabel label in hintPointLabels)
			{
				label.UpdateHintPoint();
			}
		}


	}
}
