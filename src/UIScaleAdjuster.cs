/*
 * Scales a RectTransform evenly by the same widening rate that UIPositionAdjuster computes. On
 * iPads it uses a fixed scale instead.
 */
using UnityEngine;

public class UIScaleAdjuster : UIAdjuster
{
    private RectTransform _rectTransform;

    [SerializeField]
    private AspectRateType _baseAspectRateType;

    [SerializeField]
    private float _scalingValue;

    [SerializeField]
    private float _iPadScale = 1f;

    protected override void AdjustUI()
    {
        base.AdjustUI();

        if (_rectTransform == null)
        {
            _rectTransform = GetComponent<RectTransform>();
        }

        Vector2 baseScreenSize = UIAdjuster.SCREEN_SIZE_640_960;

        if (_baseAspectRateType == AspectRateType.iPhone5)
        {
            baseScreenSize = UIAdjuster.SCREEN_SIZE_640_1136;
        }

        float rate = (1f / UIAdjuster.GetScreenSizeRate(baseScreenSize, false)) - 1f;
        rate = Mathf.Max(rate, 0.0f);

        // Example: a scaling value of 0.5 and a rate of 0.18 give 1.09, and a rate of 0 always
        // leaves the scale at 1.
        float scaleRate = 1f + _scalingValue * rate;
        if (UIAdjuster.IsIpad())
            scaleRate = _iPadScale;
        
        _rectTransform.localScale = new Vector3(scaleRate, scaleRate, scaleRate);
    }
}
