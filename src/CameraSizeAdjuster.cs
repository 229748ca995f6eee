/*
 * Keeps the visible world width of an orthographic camera the same on every aspect ratio. It does
 * this by scaling a reference size that was tuned at a reference iPhone aspect.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
public class CameraSizeAdjuster: UIAdjuster
{
    [SerializeField]
    private float _basisCameraSize = 6.0f;

    [SerializeField]
    private AspectRateType _basisAspectRateType = AspectRateType.iPhone5;

    protected override void AdjustUI()
    {
        base.AdjustUI();

        float basisAspectRate = ASPECT_RATE_DICT [_basisAspectRateType];

        // Example: size 6 tuned at 640/1136 (≈0.563) becomes 6 × 0.563 / 0.75 ≈ 4.51 on a 0.75
        // screen, so the width 2 × size × aspect stays ≈6.76.
        GetComponent<Camera>().orthographicSize = (_basisCameraSize * basisAspectRate) / this.CurrentAspectRate;
    }

    private enum AspectRateType
    {
        iPhone4,
        iPhone5
    };

    private static readonly Dictionary<AspectRateType, float> ASPECT_RATE_DICT = new Dictionary<AspectRateType, float>
    {
        { AspectRateType.iPhone4, 640.0f / 960.0f },
        { AspectRateType.iPhone5, 640.0f / 1136.0f }
    };
}
