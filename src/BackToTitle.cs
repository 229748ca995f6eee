/*
 * Its click runs only the base handling; the class also declares a Location enum of three screens.
 */
using UnityEngine;

public class BackToTitle : ButtonAssistant 
{
	public enum Location{
		Game = 0,
		Result = 1,
		StageSelect	= 2
	}

	protected override void OnClick ()
	{
		base.OnClick ();
	}
}
