/*
 * A Graphic that clears every vertex, so it draws nothing but still gives UI raycasts a rectangle
 * to hit.
 */
using UnityEngine;

public class ButtonCollider : UnityEngine.UI.Graphic
{
    protected override void OnPopulateMesh(UnityEngine.UI.VertexHelper vh)
    {
        base.OnPopulateMesh(vh);

        vh.Clear();
    }
}
