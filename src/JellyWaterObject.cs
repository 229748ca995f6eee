/*
 * Gives the object a random material from the list, then lowers its colour alpha by 0.1 per
 * second, so from full alpha it lasts about 10 seconds before the material instance and the object
 * are destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

public class JellyWaterObject : MonoBehaviour
{
    [SerializeField]
    private List<Material> _listWaterMaterial;

    private float _fadeSpeed = 0.1f;

    // Start is called before the first frame update
    void Start()
    {
        MeshRenderer meshRenderer = this.GetComponent<MeshRenderer>();
        // The integer Range excludes its upper bound, so any index can be picked; the list must
        // hold at least one material.
        meshRenderer.material = _listWaterMaterial[UnityEngine.Random.Range(0, _listWaterMaterial.Count)];
    }

    // Update is called once per frame
    void Update()
    {
        MeshRenderer meshRenderer = this.GetComponent<MeshRenderer>();
        Color meshColor = meshRenderer.material.GetColor("_Color");
        if (meshColor.a > 0) {
            meshRenderer.material.SetColor("_Color", new Color(meshColor.r, meshColor.g, meshColor.b, meshColor.a - _fadeSpeed * Time.deltaTime));
        } else {
            Destroy(meshRenderer.material);
            Destroy(this.gameObject);
        }
    }
}
