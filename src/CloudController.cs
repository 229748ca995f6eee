/*
 * Scrolls each cloud endlessly from local X 0 to 1600. Each cloud gets its own looping DOTween
 * sequence. On every pass, it resets X to 0, picks a random Y between -200 and 500, and moves
 * right over 20 to 50 seconds. The start delay grows by 10 seconds for each cloud in the list.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class CloudController : MonoBehaviour
{
    [SerializeField] List<GameObject> _listCloud;
    // Use this for initialization
    void Start()
    {
        float delay = 0f;
        foreach(var item in _listCloud)
        {
            var sequence = DOTween.Sequence();
            sequence.PrependInterval(delay);
            sequence.AppendCallback(() =>
            {
                var rand = Random.Range(-200f, 500f);
                item.transform.SetLocalPositionX(0);
                item.transform.SetLocalPositionY(rand);
            });
            // The duration is drawn once when the sequence is built, so each cloud keeps the same
            // speed on every loop. The Y inside the callback is drawn again on each pass.
            sequence.Append(item.transform.DOLocalMoveX(1600, Random.Range(20f, 50f)));
            // -1 loops forever.
            sequence.SetLoops(-1);
            sequence.Play();
            delay += 10;
        }
    }
}
