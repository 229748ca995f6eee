/*
 * Base for components that refit themselves to the screen. Awake calls the virtual AdjustUI, and
 * so does OnValidate in the editor when not playing. AdjustUI records the current width/height
 * aspect, so overrides call base first and then read CurrentAspectRate. Static helpers compare the
 * screen with a reference resolution and detect iPads.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UIAdjuster: MonoBehaviour
{
	protected enum AspectRateType
	{
		iPhone4,
		iPhone5
	};

	public static readonly Vector2 SCREEN_SIZE_DEFULT = new Vector2(640.0f, 960.0f);

	public static readonly Vector2 SCREEN_SIZE_640_960 = new Vector2(640.0f, 960.0f);

	public static readonly Vector2 SCREEN_SIZE_640_1136 = new Vector2(640.0f, 1136.0f);

	private float _currentAspectRate;

	public float CurrentAspectRate { get { return _currentAspectRate; } }

	private const float SCREEN_SIZE_DEFULT_WIDTH = 640.0f;

	private const float SCREEN_SIZE_DEFULT_HEIGHT = 960.0f;

	protected virtual void Awake()
	{
		AdjustUI();
	}

	protected virtual void OnValidate()
	{
		if (Application.isPlaying)
			return;

		AdjustUI();
	}

	protected static bool IsIpad()
	{
		return SystemInfo.deviceModel.Contains("iPad");
	}

	protected virtual void AdjustUI()
	{
		_currentAspectRate = (float)Screen.width / (float)Screen.height;
	}

	/// <summary>
	/// With false, a 640x960 reference on a 640x1136 screen gives 0.667 / 0.563 ≈ 1.18; true gives
	/// the reciprocal, ≈0.845.
	/// </summary>
	protected static float GetScreenSizeRate(Vector2 defultScreenSize, bool isStandardHeight)
	{
		if (isStandardHeight)
			return (defultScreenSize.y / defultScreenSize.x) / ((float)Screen.height / (float)Screen.width);
		else
			return (defultScreenSize.x / defultScreenSize.y) / ((float)Screen.width / (float)Screen.height);
	}

	public static float GetScreenSizeRate()
	{
		return GetScreenSizeRate(SCREEN_SIZE_DEFULT, false);
	}
		
	protected static float GetScreenSizeRateDistance(Vector2 defultScreenSize)
	{
		var heightDiff = (defultScreenSize.y / defultScreenSize.x) - ((float)Screen.height / (float)Screen.width);
		var widthDiff = (defultScreenSize.x / defultScreenSize.y) - ((float)Screen.width / (float)Screen.height);

		// For a 640x960 reference on a 640x1136 screen, heightDiff is 1.5 − 1.775 = −0.275 and
		// widthDiff ≈ 0.103, so 0.103 is returned.
		return Mathf.Max(heightDiff, widthDiff);
	}
}
