/*
 * Moves a RectTransform's anchored position as the screen gets wider than a chosen reference
 * iPhone aspect. The new position is a base position plus a move distance times how much wider the
 * screen is. On iPads a separate fixed position is used and nothing moves.
 */
using UnityEngine;

public class UIPositionAdjuster : UIAdjuster
{
    private RectTransform _rectTransform;

    [SerializeField]
    private AspectRateType _baseAspectRateType;

    [SerializeField]
    private Vector2 _baisisPos = Vector2.zero;

    [SerializeField]
    private Vector2 _moveDistance = Vector2.zero;

    [SerializeField]
    private Vector2 _iPadBaisisPos = Vector2.zero;

    protected override void AdjustUI()
    {
        base.AdjustUI();


        // Cached on the first AdjustUI call, which can come from Awake or from OnValidate.
        if (_rectTransform == null)
        {
            _rectTransform = GetComponent<RectTransform>();
        }

        Vector2 baseScreenSize = UIAdjuster.SCREEN_SIZE_640_960;

        if (_baseAspectRateType == AspectRateType.iPhone5)
        {
            baseScreenSize = UIAdjuster.SCREEN_SIZE_640_1136;
        }

        // The reciprocal is the screen aspect over the reference aspect. A 640x960 screen against
        // 640x1136 gives 0.667 / 0.563 − 1 ≈ 0.18, while screens no wider than the reference clamp
        // to 0 and keep the base position.
        float rate = (1f / UIAdjuster.GetScreenSizeRate(baseScreenSize, false)) - 1f;
        rate = Mathf.Max(rate, 0.0f);

        Vector2 anchoredPosition = _rectTransform.anchoredPosition;

        Vector2 basisPosition = _baisisPos;
        Vector2 moveDistance = _moveDistance;
        if (UIAdjuster.IsIpad())
        {
            basisPosition = _iPadBaisisPos;
            moveDistance = Vector3.zero;
        }

        anchoredPosition.x = basisPosition.x + moveDistance.x * rate;
        anchoredPosition.y = basisPosition.y + moveDistance.y * rate;

        _rectTransform.anchoredPosition = anchoredPosition;
    }
}
