using DG.Tweening;
using UnityEngine;

public class HelpHandObject : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Tweener tweener = transform.DOLocalMoveX(185, 1.5f);
        tweener.SetLoops(-1);
        tweener.Play();
    }
}
