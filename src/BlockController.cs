/*
 * Builds one block of stage buttons and refreshes whether each is cleared or locked. Start clones
 * the prefab once for each stage number from StartIndex through StartIndex +
 * Define.BLOCK_MAX_STAGE - 1, then has the parent's UIGrid lay them out. UpdateStageItem then asks
 * MainManager which of those stages are cleared in the current level, and unlocks the rest up to a
 * given stage number.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class BlockController : MonoBehaviour
{
    public StageItemButtonAssistant _stageItemPrefab;
    public GameObject _stageParent;
    private List<StageItemButtonAssistant> _listStageItem = new List<StageItemButtonAssistant>();

    private int _startIndex = 0;
    /// <summary>
    /// Set this before Start runs, because Start reads it only once to number the buttons.
    /// </summary>
    public int StartIndex { get { return _startIndex; } set { _startIndex = value; } }
    // Use this for initialization
    void Start()
    {
        // The range is inclusive; for example, with StartIndex 10 and a block size of 5, stages 10
        // to 14 are created.
        for (int lastStageNo = (_startIndex + Define.BLOCK_MAX_STAGE - 1), j = _startIndex; j <= lastStageNo; ++j)
        {
            StageItemButtonAssistant item = Instantiate(_stageItemPrefab, _stageParent.transform);
            item.StageNo = j;
            item.gameObject.SetActive(true);
            _listStageItem.Add(item);
        }
        _stageParent.GetComponent<UIGrid>().Reposition();
    }

    public void UpdateStageItem(int unlockIndex)
    {
        foreach (var item in _listStageItem)
        {
            bool isClear = SingletonMonoBehaviour<MainManager>.Instance.IsStageClear(SingletonMonoBehaviour<MainManager>.Instance.CurrentLevel, item.StageNo);
            // A cleared stage keeps its clear look and skips the lock decision entirely.
            if (isClear)
            {
                item.setClear();
                continue;
            }

            // Stages at or below unlockIndex are unlocked; with unlockIndex 12, stage 12 opens and
            // stage 13 stays locked.
            if (item.StageNo <= unlockIndex)
            {
                item.setUnlock(true);
            }
            else
            {
                item.setUnlock(false);
            }
        }
    }
}
