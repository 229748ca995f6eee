/*
 * Shows the cached stage number through the format string, padded to two digits: 3 becomes "03",
 * while 123 stays "123".
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ステージ番号ラベルの制御.
/// </summary>
[ExecuteInEditMode]
public class GameStageNoLabel: MonoBehaviour
{
	[SerializeField]
	private string _textFormat = "{0}";

	private void Start()
	{
		this.UpdateText();
	}

	private void UpdateText()
	{
		var text = this.GetComponent<Text>();
		text.text = string.Format(_textFormat, CacheData.Entity.StageNo.ToString("D2"));
	}
}
