/*
 * Loads the level-select background from Resources. It picks an iPad image sized 1024x1365, or the
 * default image at the widget's existing size.
 */
using UnityEngine;

public class LevelSelectBG : MonoBehaviour {

	private UI2DSprite _background;

	// Use this for initialization
	void Start () 
	{
		_background = this.GetComponent<UI2DSprite> ();

		if (Define.IsIpad ()) {
			_background.sprite2D = Resources.Load("Background/select_back_ipad",typeof(Sprite)) as Sprite;
			_background.width = 1024;
			_background.height = 1365;
		}
		else {
			// The size is saved before the sprite swap and restored after it, so the widget keeps
			// its prior dimensions.
			int beforeWidth = _background.width;
			int beforeHeight = _background.height;
			_background.sprite2D = Resources.Load("Background/select_back",typeof(Sprite)) as Sprite;
			_background.width = beforeWidth;
			_background.height = beforeHeight;
		}           
	}
}
