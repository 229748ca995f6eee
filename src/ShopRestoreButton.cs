/*
 * Its click override is empty, so the base handling is not run.
 */
using UnityEngine;

public class ShopRestoreButton : ButtonAssistant {

	protected override void OnClick ()
	{
	}

}
