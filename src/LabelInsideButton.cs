/*
 * Each frame, tints a label with its parent button's pressed colour while the button is hovered or
 * pressed, and white otherwise.
 */
using UnityEngine;

public class LabelInsideButton : MonoBehaviour {

	private UIButton parentButton;
	private UILabel insideLabel;

	void Start () 
	{
		// A UIButton must sit on this object or a parent, since Update reads it every frame.
		parentButton = GetComponentInParent<UIButton>();
		insideLabel = this.GetComponent<UILabel> ();
	}

	void Update () 
	{
		if(parentButton.state == UIButtonColor.State.Hover || parentButton.state ==  UIButtonColor.State.Pressed)
		{
			insideLabel.color = parentButton.pressed;
		}
		else
		{
			insideLabel.color = new Color (1f, 1f, 1f, 1f);
		}
	}
}
