/*
 * After the base handling, pages the StageScrollView back when isLeft is set and forward
 * otherwise.
 */
using UnityEngine;

public class SlideButtonAssistant : ButtonAssistant 
{
	[SerializeField]
	private bool isLeft;

	public StageScrollView _stageScrollView;

	protected override void OnClick ()
	{
		base.OnClick ();

		if (isLeft) 
		{
			_stageScrollView.OnClickPrev();
		}
		else 
		{
			_stageScrollView.OnClickNext();
		}
	}

}
