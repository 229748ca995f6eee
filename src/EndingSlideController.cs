/*
 * Shows the two stage label objects when EndSlide is called; until then they stay as set in the
 * scene.
 */
using UnityEngine;
/// <summary>
/// エンディングのスライドのコントロール
/// </summary>
public class EndingSlideController : MonoBehaviour
{
	[SerializeField] GameObject _stageLabel;
	[SerializeField] GameObject _stageValueLabel;

	void Start()
	{

	}

	public void EndSlide()
	{
		_stageLabel.SetActive(true);
		_stageValueLabel.SetActive(true);
	}
}
