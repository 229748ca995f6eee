/*
 * Sets a UI sprite to the language-specific name that LanguageHelper returns for keyType's enum
 * name. An NGUI UISprite gets that name directly and is resized to pixel-perfect. Otherwise, a
 * Unity UI Image gets the entry from listNoPackSprite whose name matches. An empty lookup result
 * leaves the sprite unchanged.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpriteLanguageHelper : MonoBehaviour
{
    [SerializeField]
    public Define.KEY_TYPE keyType;

    public List<Sprite> listNoPackSprite;

    // Use this for initialization
    void Start()
    {
        updateSprite();
    }

    /// <summary>
    /// Can be called again at any time; it repeats the lookup with the current keyType.
    /// </summary>
    public void updateSprite()
    {
        string sKeyType = keyType.ToString();
        string spriteName = SingletonMonoBehaviour<LanguageHelper>.Instance.getDataByKey(sKeyType);
        if (spriteName != string.Empty)
        {
            // UISprite is checked first, so an object that has both components only updates the
            // UISprite.
            if (GetComponent<UISprite>() != null)
            {
                GetComponent<UISprite>().spriteName = spriteName;
                GetComponent<UISprite>().MakePixelPerfect();
            }
            else if (GetComponent<Image>() != null)
            {
                // The first name match wins, and no match leaves the Image unchanged.
                for (int i = 0; i < listNoPackSprite.Count; i++)
                {
                    if (listNoPackSprite[i].name == spriteName)
                    {
                        GetComponent<Image>().sprite = listNoPackSprite[i];
                        break;
                    }
                }
            }
        }
    }
}
