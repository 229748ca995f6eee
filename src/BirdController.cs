/*
 * Holds an inspector-assigned list of bird GameObjects and does no work at startup.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class BirdController : MonoBehaviour
{
    [SerializeField] List<GameObject> _listBird;

    // Use this for initialization
    void Start()
    {
    }
}
