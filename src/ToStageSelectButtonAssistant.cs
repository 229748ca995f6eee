/*
 * On click, sets timeScale back to 1, undoing a pause that set it to 0.
 */
using UnityEngine;

public class ToStageSelectButtonAssistant : ButtonAssistant
{

	protected override void OnClick()
	{
		base.OnClick();
		Time.timeScale = 1;
	}
}
