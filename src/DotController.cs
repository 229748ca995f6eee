/*
 * Creates six page dots under a UIGrid and highlights one of them. Start clones the prefab with
 * indices 0 to 5 and repositions the grid. UpdateDotWithIndex then sets each dot's state, passing
 * true only for the matching index, so an index outside 0 to 5 turns every dot off.
 */
using System.Collections.Generic;
using UnityEngine;

public class DotController : MonoBehaviour
{
    public DotObject _dotObjPrefab;
    public GameObject _dotParent;
    private List<DotObject> _listDotObject = new List<DotObject>();
    /// <summary>
    /// The setter replaces the whole list, so UpdateDotWithIndex then walks only the new list's
    /// dots.
    /// </summary>
    public List<DotObject> ListDotObject
    {
        get
        {
            return _listDotObject;
        }
        set
        {
            _listDotObject = value;
        }
    }

    // Use this for initialization
    void Start()
    {
        // This count is fixed here, so dot indices always run from 0 through 5.
        int listCount = 6;
        for (int i = 0; i < listCount; ++i)
        {
            DotObject item = Instantiate(_dotObjPrefab, _dotParent.transform);
            item.DotIndex = i;
            item.gameObject.SetActive(true);
            _listDotObject.Add(item);
        }
        // Reposition runs after all dots are added, so the grid lays out the full set at once.
        _dotParent.GetComponent<UIGrid>().Reposition();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void UpdateDotWithIndex(int index)
    {
        foreach (var item in _listDotObject)
        {
            if (item.DotIndex == index)
            {
                // Every dot receives an explicit state, which also clears any dot highlighted
                // earlier.
                item.UpdateState(true);
            }
            else
            {
                item.UpdateState(false);
            }
        }
    }
}
