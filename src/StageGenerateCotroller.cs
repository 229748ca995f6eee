/*
 * Builds a level's stage list. Start titles it with MainManager's CurrentLevel and loads that
 * level's background from Resources, using an iPad variant at a fixed 1024 by 1365 or otherwise
 * pixel size. It then creates one button per stage, numbered from 1 to Define.LEVEL_MAX_STAGE.
 */
using UnityEngine;

public class StageGenerateCotroller : MonoBehaviour
{
    [SerializeField]
    private StageItemButtonAssistant _stageButtonPrefab;
    [SerializeField]
    private UILabel _titleLabel;
    [SerializeField]
    private UI2DSprite _background;

    // Start is called before the first frame update
    void Start()
    {
        int level = MainManager.Instance.CurrentLevel;
        _titleLabel.text = string.Format("LEVEL {0}", level);

        if (Define.IsIpad()) {
            _background.sprite2D = Resources.Load(string.Format("Background/stage_back_{0}_ipad", level), typeof(Sprite)) as Sprite;
            _background.width = 1024;
            _background.height = 1365;
        } else {
            _background.sprite2D = Resources.Load(string.Format("Background/stage_back_{0}", level), typeof(Sprite)) as Sprite;
            _background.MakePixelPerfect();
        }
        

        UIScrollView scrollView = GetComponent<UIScrollView>();

        for (int i = 1; i <= Define.LEVEL_MAX_STAGE; i++) {
            StageItemButtonAssistant stageButton = Instantiate(_stageButtonPrefab, this.transform);
            // Pointing each button's drag at the scroll view lets a drag that starts on a button
            // scroll the list.
            stageButton.gameObject.GetComponent<UIDragScrollView>().scrollView = scrollView;
            stageButton.StageNo = i;
            stageButton.gameObject.SetActive(true);
        }
        UIGrid uiGrid = GetComponent<UIGrid>();
        uiGrid.enabled = true;
        uiGrid.Reposition();

        // Resetting after Reposition lets the scroll view measure the laid-out buttons.
        GetComponent<UIScrollView>().ResetPosition();

        
    }

    void Update() {
    }
}
