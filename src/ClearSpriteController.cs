/*
 * Replays the clear text sprite animation with a pause between runs. When the sprite shows its
 * last frame name and the animation has stopped, Update switches to the first frame and starts a
 * coroutine that restarts it after 0.5 seconds. _isStartAnim alternates, so after each finished
 * run, one frame resets the flag and the next frame schedules the replay.
 */
using System.Collections;
using UnityEngine;

public class ClearSpriteController : MonoBehaviour
{
    private UISpriteAnimation _clearAnim;
    private UISprite _clearSprite;

    // Use this for initialization
    void Start()
    {
        // Both components are looked up once here, on this same GameObject.
        _clearAnim = GetComponent<UISpriteAnimation>();
        _clearSprite = GetComponent<UISprite>();
    }

    private bool _isStartAnim = false;

    // Update is called once per frame
    void Update()
    {
        if(_clearSprite.spriteName == "text_clear_7"
            && _clearAnim.isPlaying == false)
        {
            if(!_isStartAnim)
            {
                // Switching to the first frame name right away makes the condition false during
                // the 0.5 second wait, so the coroutine is not started again.
                _clearSprite.spriteName = "text_clear_1";
                _isStartAnim = true;
                StartCoroutine(PlayClearAnim());
            }
            else
            {
                _isStartAnim = false;
            }
        }
    }

    IEnumerator PlayClearAnim()
    {
        yield return new WaitForSeconds(0.5f);
        _clearAnim.ResetToBeginning();
        _clearAnim.Play();
    }
}
