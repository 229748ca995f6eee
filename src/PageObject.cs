/*
 * Sets up one page of the level scroller and handles taps on it. Start labels the button with
 * level LevelIndex - 2 and matching artwork. Each click handler acts only when the scroll view's
 * CurrentPageIndex equals LevelIndex - 1. It then saves state to MainManager, PlayerPrefs or
 * UserData before changing scene or refreshing the vibration toggle.
 */
using UnityEngine;

public class PageObject : MonoBehaviour
{
    [SerializeField]
    private StageScrollView _stageScrollView = null;
    [SerializeField]
    private UIButton _levelButton = null;

    public int LevelIndex = 1;// Dummy for Start, End
    

    // Start is called before the first frame update
    void Start()
    {
        if( _levelButton != null)
        {
            // LevelIndex 3 shows "LEVEL 1" and uses sprite stage_bg_1 for every button state.
            _levelButton.GetComponentInChildren<UILabel>().text = string.Format("LEVEL {0}", LevelIndex - 2);
            _levelButton.gameObject.GetComponent<UISprite>().spriteName = string.Format("stage_bg_{0}", LevelIndex - 2);
            _levelButton.normalSprite = string.Format("stage_bg_{0}", LevelIndex - 2);
            _levelButton.pressedSprite = string.Format("stage_bg_{0}", LevelIndex - 2);
            _levelButton.disabledSprite = string.Format("stage_bg_{0}", LevelIndex - 2);
        }
    }

    public void LevelButtonClick()
    {
        // This is the other handlers' test rearranged, so LevelIndex 3 responds only when
        // CurrentPageIndex is 2.
        if (LevelIndex - 2 != _stageScrollView.CurrentPageIndex - 1)
        {
            return;
        }

        // Level numbers above 6 ignore the tap and leave the scene unchanged.
        if (LevelIndex - 2 > Define.LEVEL_COUNT)
        {
            return;
        }

        MainManager.Instance.CurrentLevel = (LevelIndex - 2);
        SceneNavigator.Instance.ReplaceScene("SelectStage");
    }

    public void HelpButtonClick()
    {
        if (LevelIndex - 1 != _stageScrollView.CurrentPageIndex)
        {
            return;
        }


        PlayerPrefs.SetInt("key_first_play", 1);

        MainManager.Instance.CurrentStageForHelp = 0;
        MainManager.Instance.CurrentStage = 0;
        SceneNavigator.Instance.ReplaceScene("Game");
    }

    public void VibrateButtonClick()
    {
        if (LevelIndex - 1 != _stageScrollView.CurrentPageIndex)
        {
            return;
        }

        if (LevelIndex > 6)
        {
            return;
        }
        // Inverts the saved setting and passes that same value on, so the toggle matches UserData.
        bool isVibrate = !UserData.IsVibrate;
        UserData.IsVibrate = isVibrate;
        _stageScrollView.updateToggle(isVibrate);
    }
}
