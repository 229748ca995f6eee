// Small working replacement for NGUI's UISpriteAnimation, written from the game's calls.
using UnityEngine;

/// <summary>
/// Flips the UISprite on its object through namePrefix + "1" … namePrefix + frameCount at
/// framesPerSecond of game time; loops, or stops on the last frame.
/// </summary>
public class UISpriteAnimation : MonoBehaviour
{
    public string namePrefix = "";
    public int frameCount;
    public int framesPerSecond = 30;
    public bool loop = true;

    bool mPlaying = true;
    int mIndex;
    float mTime;

    public bool isPlaying { get { return mPlaying; } }

    public void Play() { mPlaying = true; }

    /// <summary>Back to the first frame, shown at once; playing.</summary>
    public void ResetToBeginning()
    {
        mPlaying = true;
        mIndex = 0;
        mTime = 0f;
        Show();
    }

    void Start()
    {
        if (mPlaying) Show();
    }

    void Update()
    {
        if (!mPlaying || frameCount <= 0 || framesPerSecond <= 0) return;
        float step = 1f / framesPerSecond;
        mTime += Time.deltaTime;
        while (mPlaying && mTime >= step)
        {
            mTime -= step;
            if (mIndex + 1 < frameCount) mIndex++;
            else if (loop) mIndex = 0;
            else { mPlaying = false; break; }
            Show();
        }
    }

    void Show()
    {
        var sprite = GetComponent<UISprite>();
        if (sprite != null && frameCount > 0) sprite.spriteName = namePrefix + (mIndex + 1);
    }
}
