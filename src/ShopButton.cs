/*
 * Sets MainManager's shop flag and adds "Select" as an extra scene, without the base click
 * handling.
 */
using UnityEngine;
using DG.Tweening;

public class ShopButton : ButtonAssistant 
{

	protected override void OnClick ()
	{
		SingletonMonoBehaviour<MainManager>.Instance.IsGoToShop = true;

		SingletonMonoBehaviour<SceneNavigator>.Instance.AddScene("Select");
	}

}
