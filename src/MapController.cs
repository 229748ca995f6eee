/*
 * Empty component; its Start and Update methods do nothing.
 */
using UnityEngine;

public class MapController : MonoBehaviour
{


    // Use this for initialization
    void Start()
    {
    } // Start

    // Update is called once per frame
    void Update()
    {

    } // Update
} // Class definition
