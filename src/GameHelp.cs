/*
 * Shows a help canvas and calls GameManager.Begin on the first touch. If the previous scene name
 * matches one of the listed names, it starts at once instead. Either way it then deactivates
 * itself.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GameHelp : MonoBehaviour, IPointerDownHandler
{
	private void Start()
	{
		GetComponent<Canvas>().enabled = true;
		if (SingletonMonoBehaviour<SceneNavigator>.Instance.BeforeSceneName.AnyEqual("", "Game", "Result"))
			GameStart();
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		GameStart();
	}

	private void GameStart()
	{
		SingletonMonoBehaviour<GameManager>.Instance.Begin();
		this.gameObject.SetActive(false);
	}
}
