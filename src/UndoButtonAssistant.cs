/*
 * Button whose click override has an empty body, so a click runs neither the base ButtonAssistant
 * handling nor anything else.
 */
using DG.Tweening;

public class UndoButtonAssistant : ButtonAssistant {

	protected override void OnClick ()
	{
	}
}
