/*
 * On click, after the base listeners, passes the serialized share location to ShareManager.Tweet.
 */
using UnityEngine;

public class TweetButtonAssistant: ButtonAssistant
{
    [SerializeField]
    private ShareLocation _location;

    protected override void OnClick()
    {
        base.OnClick();
        SingletonMonoBehaviour<ShareManager>.Instance.Tweet(_location);
    }
}
