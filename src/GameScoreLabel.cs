/*
 * Shows 0 at Start, then rewrites the sibling Text through the format string each time GameManager
 * raises OnChangeScore.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class GameScoreLabel: MonoBehaviour
{
	[SerializeField]
	private string _textFormat = "{0}";

	private void Start()
	{
		this.UpdateText(0);
		SingletonMonoBehaviour<GameManager>.Instance.OnChangeScore += UpdateText;
	}

	private void UpdateText(int score)
	{
		var text = this.GetComponent<Text>();
		text.text = String.Format(_textFormat, score);
	}
}
