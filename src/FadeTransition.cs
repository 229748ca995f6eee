/*
 * Draws a full-screen black overlay with immediate-mode GUI, and a small state machine ramps its
 * alpha. FadeOut raises the alpha to opaque and then notifies the SceneNavigator on the same
 * object. FadeIn later lowers the alpha and ends the fade.
 */
using UnityEngine;
using System.Collections;

public class FadeTransition: MonoBehaviour
{

	enum Status
	{
		WaitFadeOut,
		FadeOut,
		WaitFadeIn,
		FadeIn
	}

	public const float FADE_TIME = 0.2f;
	private Status _status;
	private Texture2D _blackTexture;
	private float _fadeAlpha;
	private bool _isFading;

	private IEnumerator CreateBlackTexture()
	{
		_blackTexture = new Texture2D(32, 32, TextureFormat.RGB24, false);
		yield return new WaitForEndOfFrame();
		_blackTexture.ReadPixels(new Rect(0, 0, 32, 32), 0, 0, false);
		_blackTexture.SetPixel(0, 0, Color.white);
		_blackTexture.Apply();
	}

	public void FadeIn()
	{
		_status = Status.FadeIn;
	}

	private void FadeInEnd()
	{
		_isFading = false;
		_status = Status.WaitFadeOut;
	}

	public void FadeOut()
	{
		_isFading = true;
		_fadeAlpha = 0f;
		_status = Status.FadeOut;
	}

	private void FadeOutEnd()
	{
		_status = Status.WaitFadeIn;
		GetComponent<SceneNavigator>().FadeOutEnd();
	}

	private void Update()
	{
		// _isFading stays true from FadeOut through WaitFadeIn, so FadeIn only animates after a
		// FadeOut; FadeInEnd clears the flag and drawing stops.
		if (!_isFading)
			return;
		if (_status == Status.FadeOut && _fadeAlpha != 1f) {
			// Unscaled time keeps fades running while timeScale is 0. At 60 fps each frame adds
			// about 0.0167 / 0.2 ≈ 0.083, so a fade takes about 12 frames.
			_fadeAlpha += Time.unscaledDeltaTime / FADE_TIME;
			if (_fadeAlpha >= 1f)
				FadeOutEnd();
		} else if (_status == Status.FadeIn && _fadeAlpha != 0) {
			_fadeAlpha -= Time.unscaledDeltaTime / FADE_TIME;
			if (_fadeAlpha <= 0)
				FadeInEnd();
		}
	}

	private void OnGUI()
	{
		if (!_isFading)
			return;
		if (_blackTexture == null)
			StartCoroutine("CreateBlackTexture");
		GUI.color = new Color(0f, 0f, 0f, _fadeAlpha);
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), _blackTexture);
	}
}
