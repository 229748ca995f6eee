/*
 * Tints the attached UI2DSprite with a fixed color picked by MainManager's current level and fades
 * it in. Every color starts fully transparent, then TweenAlpha raises alpha to 0.5 over 0.3
 * seconds.
 */
using UnityEngine;

public class BlurBGController : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        int level = SingletonMonoBehaviour<MainManager>.Instance.CurrentLevel;
        // Levels outside 1 to 6 keep this default, which is the same color as level 1.
        var color = new Color(157f / 255f, 221f / 255f, 229f / 255f, 0f);
        switch(level)
        {
            case 1: color = new Color(157f / 255f, 221f / 255f, 229f / 255f, 0f);break;
            case 2: color = new Color(242f / 255f, 240f / 255f, 216f / 255f, 0f); break;
            case 3: color = new Color(209f / 255f, 226f / 255f, 173f / 255f, 0f); break;
            case 4: color = new Color(224f / 255f, 195f / 255f, 175f / 255f, 0f); break;
            case 5: color = new Color(127f / 255f, 138f / 255f, 175f / 255f, 0f); break;
            case 6: color = new Color(214f / 255f, 202f / 255f, 156f / 255f, 0f); break;
            default: break;
        }
        // The sprite needs a UI2DSprite component on the same object, because the tint is written
        // to it directly.
        GetComponent<UI2DSprite>().color = color;
        TweenAlpha.Begin(gameObject, 0.3f, 0.5f);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
