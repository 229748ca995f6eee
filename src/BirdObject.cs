using System;
using DG.Tweening;
using UnityEngine;

public class BirdObject : MonoBehaviour {

    [SerializeField]
    private float _delayTime = 1.5f;

    void Start() {
        Vector3 moveDir = new Vector3(-1500, UnityEngine.Random.Range(300f, 900f), 0);

        Sequence seq = DOTween.Sequence();
        seq.PrependInterval(_delayTime);
        seq.AppendCallback(() => {
            float startPosPecent = UnityEngine.Random.Range(0f, 500f);
            this.transform.SetLocalPositionX(0);
            this.transform.SetLocalPositionY(startPosPecent);

            moveDir = new Vector3(-1500, UnityEngine.Random.Range(300f, 900f), 0);
            Vector3 currentPosition = moveDir - this.transform.localPosition;
            float angle = Mathf.Atan2(currentPosition.y, currentPosition.x) * Mathf.Rad2Deg;
            this.transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
        });
        seq.Append(transform.DOLocalMove(moveDir, UnityEngine.Random.Range(15f, 20f)));

        seq.SetLoops(-1);
        seq.Play();
    }
}
