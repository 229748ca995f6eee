/*
 * Keeps a plain model of the background music: the name playing and its volume. FadeOutBGM fades
 * the playing music out over a short time in Update, stops it and then starts the next name if one
 * was given; Pause and Resume hold and release the music, fade included. Each start, stop, pause
 * and resume is logged.
 */
using UnityEngine;

public class BGMManager : SingletonMonoBehaviour<BGMManager>
{
    /// <summary>
    /// Seconds the fade takes from full volume to silence.
    /// </summary>
    private const float FADE_OUT_TIME = 0.5f;

    private string _currentName = string.Empty;
    private string _nextName = string.Empty;
    private float _volume = 0.0f;
    private bool _isFadingOut = false;
    private bool _isPaused = false;

    public void FadeOutBGM(string nextName)
    {
        _nextName = nextName;
        if (_currentName == string.Empty)
        {
            PlayNext();
            return;
        }

        Debug.Log("BGM fade out: " + _currentName);
        _isFadingOut = true;
    }

    public void Pause()
    {
        _isPaused = true;
        Debug.Log("BGM pause: " + _currentName);
    }

    public void Resume()
    {
        _isPaused = false;
        Debug.Log("BGM resume: " + _currentName);
    }

    void Update()
    {
        if (!_isFadingOut || _isPaused)
        {
            return;
        }

        _volume -= Time.deltaTime / FADE_OUT_TIME;
        if (_volume > 0.0f)
        {
            return;
        }

        _volume = 0.0f;
        _isFadingOut = false;
        Debug.Log("BGM stop: " + _currentName);
        _currentName = string.Empty;
        PlayNext();
    }

    private void PlayNext()
    {
        if (string.IsNullOrEmpty(_nextName))
        {
            return;
        }

        _currentName = _nextName;
        _nextName = string.Empty;
        _volume = 1.0f;
        Debug.Log("BGM play: " + _currentName);
    }
} // Class definition
