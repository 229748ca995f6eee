// Small working replacement for NGUI's UIGrid, written from the game's calls.
using UnityEngine;

/// <summary>
/// Lays its active children out in cells, in child order: along x, starting a new line down y
/// after maxPerLine cells (0: a single line).
/// </summary>
public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public int maxPerLine;
    public bool hideInactive = true;

    void Start() { Reposition(); }

    public void Reposition()
    {
        int n = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (hideInactive && !child.gameObject.activeSelf) continue;
            int along = maxPerLine > 0 ? n % maxPerLine : n;
            int line = maxPerLine > 0 ? n / maxPerLine : 0;
            Vector3 p = child.localPosition;
            p.x = cellWidth * along; p.y = -cellHeight * line;
            child.localPosition = p;
            n++;
        }
    }
}
