/*
 * Its click override is empty, so not even the base handling runs.
 */
using UnityEngine;

public class HintButtonAssistant : ButtonAssistant 
{
	protected override void OnClick ()
	{
	}

}
