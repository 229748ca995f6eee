/*
 * Drifts the object right forever: after a delay it resets to local x 0 at a random height from
 * -200 to 500, then slides to x 1350 over 30 to 35 seconds.
 */
using DG.Tweening;
using UnityEngine;

public class CloudObject : MonoBehaviour {

    [SerializeField]
    private float _delayTime = 1.5f;

    void Start() {
        Sequence seq = DOTween.Sequence();
        seq.PrependInterval(_delayTime);
        seq.AppendCallback(() => {
            float startPosY = UnityEngine.Random.Range(-200f, 500f);
            this.transform.SetLocalPositionX(0);
            this.transform.SetLocalPositionY(startPosY);
        });
        seq.Append(transform.DOLocalMoveX(1350, UnityEngine.Random.Range(30f, 35f)));

        seq.SetLoops(-1);
        seq.Play();
    }
}
