using UnityEngine;

using DG.Tweening;

public class FadeInBlur : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		UI2DSprite sprite = this.GetComponent<UI2DSprite>();
		sprite.material.DOFade (1f, 0.3f);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
