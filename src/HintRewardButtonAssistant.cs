/*
 * Its click override is empty and skips the base handling.
 */
using UnityEngine;
using DG.Tweening;

public class HintRewardButtonAssistant : ButtonAssistant 
{
	protected override void OnClick ()
	{
	}
}
