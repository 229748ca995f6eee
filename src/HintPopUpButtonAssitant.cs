/*
 * Its click runs only the base ButtonAssistant handling.
 */
using UnityEngine;

public class HintPopUpButtonAssitant : ButtonAssistant 
{
	protected override void OnClick ()
	{
		base.OnClick ();
	}
}
