/*
 * Builds the level list: six rows, numbered 1 to 6, are cloned under the grid parent, then the
 * grid lays them out before the scroll view resets to fit the new content.
 */
using UnityEngine;

public class LevelRowController : MonoBehaviour 
{
    public LevelRowObject _rowObjectPrefab;
    public GameObject _rowsParent;
    public UIScrollView _scrollView;

	// Use this for initialization
	void Start () 
    {
        for (int i = 1; i <= Define.LEVEL_COUNT; ++i)
        {
            var row = Instantiate(_rowObjectPrefab, _rowsParent.transform);
            row.RowIndex = i;
            row.gameObject.SetActive(true);
        } // For

        _rowsParent.GetComponent<UIGrid>().Reposition();

        _scrollView.ResetPosition();
	} // Start
}
