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

    public void updateSprite()
    {
        string sKeyType = keyType.ToString();
        string key = SingletonMonoBehaviour<LanguageHelper>.Instance.getDataByKey(sKeyType);
        if (key != string.Empty)
        {
            if (GetComponent<UISprite>() != null)
            {
                GetComponent<UISprite>().spriteName = key;
                GetComponent<UISprite>().MakePixelPerfect();
            }
            else if (GetComponent<Image>() != null)
            {
                for (int i = 0; i < listNoPackSprite.Count; i++)
                {
                    if (listNoPackSprite[i].name == key)
                    {
                        GetComponent<Image>().sprite = listNoPackSprite[i];
                        break;
                    }
                }
            }
        }
    }
}
