/*
 * Wiggles the object around Z forever: a quick turn to minus the base angle, across to plus it,
 * back to 0, then a one-second pause.
 */
using UnityEngine;
using DG.Tweening;

public class ShakeButton : MonoBehaviour {

	[SerializeField]
	private float _roatateBase = 5f;

	void Start ()
	{
		Sequence seq = DOTween.Sequence ();
		seq.Append (transform.DORotate (new Vector3 (0, 0, -_roatateBase), 0.05f));
		seq.Append (transform.DORotate (new Vector3 (0, 0,_roatateBase), 0.1f));
		seq.Append (transform.DORotate (new Vector3 (0, 0, 0), 0.05f));
		seq.AppendInterval (1.0f);
		// A loop count of -1 repeats the sequence with no end.
		seq.SetLoops(-1);
	}

	void Update () {
	
	}
}
