/*
 * Sets up one level row from RowIndex, which must be set before Start runs, for example right
 * after instantiation. Start passes the index to the button and the clear-info label, picks the
 * background sprite for it, and reads a saved unlock value that either unlocks the button or greys
 * it out.
 */
using UnityEngine;

public class LevelRowObject : MonoBehaviour
{

    public LevelButtonAssistant levelButton;
    public ClearInfoLabel stateLabel;

    private int _rowIndex;
    
    public int RowIndex
    {
        get
        {
            return _rowIndex;
        }

        set
        {
            _rowIndex = value;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        levelButton.LevelIndex = _rowIndex;
        stateLabel.Level = _rowIndex;
        stateLabel.UpdateClearInfo();

        string bgStage = string.Format("level_bg_{0}", levelButton.LevelIndex);
        levelButton.GetComponent<UISprite>().spriteName = bgStage;

        string keyUnlockStage = string.Format("key_unlock_stage_{0}", levelButton.LevelIndex);
        int unlockStageNo = PlayerPrefs.GetInt(keyUnlockStage, 0);
        // Any nonzero saved value counts as unlocked; a missing key reads as 0, so a level stays
        // locked until the value is saved.
        if (unlockStageNo != 0) // Unlock
        {
            levelButton.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, false);
            levelButton.LevelUnlock = true;
        }
        else
        {
            // All three button colours get the same grey, so a locked button does not change on
            // hover or press.
            levelButton.GetComponent<UIButton>().defaultColor = new Color(0.5019608f, 0.5019608f, 0.5019608f, 1f);
            levelButton.GetComponent<UIButton>().hover = new Color(0.5019608f, 0.5019608f, 0.5019608f, 1f);
            levelButton.GetComponent<UIButton>().pressed = new Color(0.5019608f, 0.5019608f, 0.5019608f, 1f);
            levelButton.LevelUnlock = false;
        }

        if (_rowIndex > Define.LEVEL_COUNT) {
            stateLabel.gameObject.SetActive(false);
        }
    }

}
