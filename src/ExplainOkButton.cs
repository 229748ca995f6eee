/*
 * Hides the assigned explain popup and does not call the base click handling.
 */
using UnityEngine;


public class ExplainOkButton : ButtonAssistant {

	public GameObject _explainPopup;

	protected override void OnClick ()
	{
		_explainPopup.SetActive (false);
	}
}
