/*
 * Picks a view each time the object is enabled. If MainManager's IsGoToShop flag is set, the shop
 * item and back button show and the stage select, arrows and dot are hidden; otherwise the
 * reverse.
 */
using UnityEngine;

public class SelectController : MonoBehaviour
{
    [SerializeField]
    private GameObject _stageSelect;
    [SerializeField]
    private GameObject _shopItem;
    [SerializeField]
    private GameObject _backButton;
    [SerializeField]
    private GameObject _leftButton;
    [SerializeField]
    private GameObject _rightButton;
    [SerializeField]
    private GameObject _dot;

    private void OnEnable() {
        if (MainManager.Instance.IsGoToShop) {
            _stageSelect.SetActive(false);
            _shopItem.SetActive(true);
            _backButton.SetActive(true);
            _leftButton.SetActive(false);
            _rightButton.SetActive(false);
            _dot.SetActive(false);
        } else {
            _stageSelect.SetActive(true);
            _shopItem.SetActive(false);
            _backButton.SetActive(false);
            _leftButton.SetActive(true);
            _rightButton.SetActive(true);
            _dot.SetActive(true);
        }
        // Clearing the flag makes later enables default to stage select unless it is set again.
        MainManager.Instance.IsGoToShop = false;
    }
}
