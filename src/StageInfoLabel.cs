/*
 * Shows the current stage number in the attached UILabel at start. When isResult is set it shows
 * "LEVEL level-stage" instead, such as "LEVEL 2-5".
 */
using UnityEngine;

public class StageInfoLabel: MonoBehaviour {

	[SerializeField]
	private bool isResult;

	void Start () {
	
		int currentLevel = SingletonMonoBehaviour<MainManager>.Instance.CurrentLevel;
		int currentStage = SingletonMonoBehaviour<MainManager>.Instance.CurrentStage;

		string content = string.Format("{0}", currentStage);

		if (isResult) {
			 content = string.Format("LEVEL {0}-{1}",currentLevel,currentStage);
		}
		
		this.GetComponent<UILabel> ().text = content;

	}
}
