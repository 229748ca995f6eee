/*
 * Button whose click runs only the base ButtonAssistant handling, adding nothing of its own.
 */
using UnityEngine;

public class TitleButtonAssistant : ButtonAssistant {

	protected override void OnClick ()
	{
		base.OnClick ();
	}
}
