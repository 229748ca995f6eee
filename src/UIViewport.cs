/*==============================================================================
 * <br>システム	<br>
 * <br>クラス名	：UIViewport
 * </br>></br>
 *
 *============================================================================*/
using UnityEngine;

/// <summary>
/// Each frame after all Update calls, projects the two anchors to screen pixels through
/// sourceCamera and turns them into a normalized viewport rect: on a 1000x2000 screen, tL at
/// (100,1500) and bR at (900,500) give x 0.1, y 0.25, width 0.8 and height 0.5.
/// </summary>
[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
[RequireComponent(typeof(Camera))]
public class UIViewport : MonoBehaviour
{
    #region 変数

    public Camera sourceCamera;
    public Transform topLeft;
    public Transform bottomRight;
    public float fullSize = 1f;

    private Camera mCam;
    #endregion 変数


    #region MonoBehaviourメソッド
    void Start()
    {
        mCam = GetComponent<Camera>();
        if (sourceCamera == null)
        {
            sourceCamera = Camera.main;
        }

    }
    void LateUpdate()
    {
        if (topLeft != null && bottomRight != null)
        {
            Vector3 tL = sourceCamera.WorldToScreenPoint(topLeft.position);
            Vector3 bR = sourceCamera.WorldToScreenPoint(bottomRight.position);

            Rect rect = new Rect(
                    tL.x / Screen.width,
                    bR.y / Screen.height,
                    (bR.x - tL.x) / Screen.width,
                    (tL.y - bR.y) / Screen.height
            );

            // Orthographic size scales with the rect's height, so fullSize 1 and height 0.5 give
            // 0.5.
            float size = fullSize * rect.height;

            // Assigning only on change avoids rewriting the camera every frame.
            if (rect != mCam.rect) mCam.rect = rect;
            if (mCam.orthographicSize != size) mCam.orthographicSize = size;
        }
    }
    #endregion MonoBehaviourメソッド
}
