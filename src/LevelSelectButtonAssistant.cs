/*
 * A stage select button that shows its number and is locked unless the high score reaches the
 * stage number minus one. Clicking it stores the stage in CacheData and fades to the "Game" scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectButtonAssistant : ButtonAssistant
{
	[SerializeField]
	private Sprite _lockSprite;

	[SerializeField]
	private Text _stageNoText;

    [SerializeField]
    private int _stageNo = 1;

    protected override void Awake()
    {
        base.Awake();
        this.UpdateUI();
    }

    public virtual void SetStageNo(int stageNo)
    {
        _stageNo = stageNo;
        this.name = _stageNo.ToString("D5");
        this.UpdateUI();
    }

    private void UpdateUI()
    {

        _stageNoText.text = _stageNo.ToString();

		// Example: a high score of 4 unlocks stages 1 to 5 and locks stage 6. This step only
		// applies the locked look; nothing here restores the unlocked sprite or button.
		bool isUnLocked = UserData.HighScore >= _stageNo - 1;
		if (!isUnLocked)
		{
			GetComponent<Image>().sprite = _lockSprite;
			GetComponent<Image>().SetNativeSize();
			GetComponent<Button>().enabled = false;
			_stageNoText.gameObject.SetActive(false);
		}
    }

    protected override void OnClick()
    {
        base.OnClick();
        CacheData.Entity.StageNo = _stageNo;
        SingletonMonoBehaviour<MainManager>.Instance.CurrentStage = _stageNo;
        SingletonMonoBehaviour<SceneNavigator>.Instance.MoveSceneFade("Game");
    }
}
