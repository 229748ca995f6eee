/*
 * Moves the object in an endless loop. After a delay it jumps to local x 0 at a random height,
 * turns to face a freshly drawn point at x -1500, and glides left over 15 to 20 seconds, then the
 * whole sequence repeats.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class BirdObject : MonoBehaviour {

    [SerializeField]
    private float _delayTime = 1.5f;

    void Start() {
        Vector3 targetPos = new Vector3(-1500, UnityEngine.Random.Range(300f, 900f), 0);

        Sequence seq = DOTween.Sequence();
        seq.PrependInterval(_delayTime);
        seq.AppendCallback(() => {
            float startPosY = UnityEngine.Random.Range(0f, 500f);
            this.transform.SetLocalPositionX(0);
            this.transform.SetLocalPositionY(startPosY);

            targetPos = new Vector3(-1500, UnityEngine.Random.Range(300f, 900f), 0);
            Vector3 toTarget = targetPos - this.transform.localPosition;
            // From (0, 250) toward (-1500, 550) the offset is (-1500, 300), giving about 168.7
            // degrees.
            float angle = Mathf.Atan2(toTarget.y, toTarget.x) * Mathf.Rad2Deg;
            this.transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
        });
        seq.Append(transform.DOLocalMove(targetPos, UnityEngine.Random.Range(15f, 20f)));

        seq.SetLoops(-1);
        seq.Play();
    }
}
