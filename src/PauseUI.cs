/*
 * Toggles a pause overlay, the first child, from the pause and resume buttons. Pausing sets
 * timeScale to 0, shows the overlay, tells AdManager and pauses the BGM; resuming reverses each
 * step. Game end hides the overlay and resets the ad state.
 */
using UnityEngine;

public class PauseUI : MonoBehaviour
{
    private GameObject _canvas;

    [SerializeField]
    private ButtonAssistant _pauseButtonAssistant;

    [SerializeField]
    private ButtonAssistant _resumeButtonAssistant;

    private void Awake()
    {
        _canvas = transform.GetChild(0).gameObject;
        _canvas.SetActive(false);

        _pauseButtonAssistant.onClick += () => this.ChangeState(true);
        _resumeButtonAssistant.onClick += () => this.ChangeState(false);
    }

	private void Start()
    {
        SingletonMonoBehaviour<GameManager>.Instance.OnGameEnd += (bool isClear) =>
        {
            _canvas.SetActive(false);
            SingletonMonoBehaviour<AdManager>.Instance.UpdateAdWithPause(false);
        };
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // Sending the app to the background pauses the game unless the overlay is already open, so
        // the game comes back paused.
        if (pauseStatus && _canvas.activeSelf == false)
        {
            ChangeState(true);
        }
    }

    private void ChangeState(bool isPause)
    {
        Time.timeScale = isPause == true ? 0 : 1;
        _canvas.SetActive(isPause);

        SingletonMonoBehaviour<AdManager>.Instance.UpdateAdWithPause(isPause);

        if (isPause)
        {
            SingletonMonoBehaviour<BGMManager>.Instance.Pause();
        }
        else
        {
            SingletonMonoBehaviour<BGMManager>.Instance.Resume();
        }
    }
}
