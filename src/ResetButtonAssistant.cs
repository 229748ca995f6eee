/*
 * Runs the base handling, then asks the assigned GameController to reset the stage.
 */
using UnityEngine;

public class ResetButtonAssistant : ButtonAssistant 
{

	public GameController _gameController;
	
	protected override void OnClick ()
	{
		base.OnClick ();
		_gameController.ResetStage ();
	}
}
