/*
 * Opens the in-app store page for APP_STORE_ID, then runs the base click handling.
 */
using UnityEngine;

public class RateButton : ButtonAssistant 
{
	private const int APP_STORE_ID = 0;

	protected override void OnClick ()
	{
		SingletonMonoBehaviour<CommonNativeManager>.Instance.ShowAppStoreInApp (APP_STORE_ID);
		base.OnClick ();
	}

}
