/*
 * Runs the base handling, then hides the login popup through LoginController.
 */
using UnityEngine;

public class LoginOkButton : ButtonAssistant {

	public LoginController _loginController;

	protected override void OnClick ()
	{
		base.OnClick ();
		_loginController.ShowLoginPopup (false);

	}
}
