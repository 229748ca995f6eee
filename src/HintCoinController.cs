/*
 * Keeps a UILabel showing the hint coin count: OnEnable writes the current value and subscribes to
 * MainManager's change event, and OnDisable unsubscribes so a disabled label is not updated.
 */
using UnityEngine;

public class HintCoinController : MonoBehaviour
{
    private UILabel _label;

    void OnEnable()
    {
        _label = GetComponent<UILabel>();

        HintCoinChange(SingletonMonoBehaviour<MainManager>.Instance.HintCoin);
        MainManager.OnHintCoinChange += HintCoinChange;
    }

    void OnDisable()
    {
        MainManager.OnHintCoinChange -= HintCoinChange;
    }

    private void HintCoinChange(int coin)
    {
        if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            _label.text = string.Format("{0} coin", coin);
        }
        else
        {
            _label.text = string.Format("{0} coins", coin);
        }
    }
}
