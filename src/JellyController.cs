/*
 * Sits on the jelly cube prefab. ActiveBones turns the bone objects of one side, or of every side,
 * on or off; the effect methods replay an effect object by setting it inactive and active again.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Component whose bone lists and effect objects are set in the Inspector; it keeps no other state,
/// so every call acts at once on those objects.
/// </summary>
public class JellyController : MonoBehaviour
{
    public enum RotateType
    {
        RotateTypeLeft,
        RotateTypeRight,
        RotateTypeUp,
        RotateTypeDown,
        RotateTypeAll,
    }

    [SerializeField] private List<GameObject> _leftBones = new List<GameObject>();
    [SerializeField] private List<GameObject> _rightBones = new List<GameObject>();
    [SerializeField] private List<GameObject> _upBones = new List<GameObject>();
    [SerializeField] private List<GameObject> _downBones = new List<GameObject>();

    [SerializeField] private GameObject _jumpEffect;
    [SerializeField] private GameObject _collideEffect;

    /// <summary>
    /// The four checks are separate ifs, not else-ifs, so RotateTypeAll passes all of them and sets
    /// all four lists, while a single side touches only its own list.
    /// </summary>
    public void ActiveBones(RotateType type, bool isActive)
    {
        if (type == RotateType.RotateTypeLeft || type == RotateType.RotateTypeAll)
        {
            SetBonesActive(_leftBones, isActive);
        }
        if (type == RotateType.RotateTypeRight || type == RotateType.RotateTypeAll)
        {
            SetBonesActive(_rightBones, isActive);
        }
        if (type == RotateType.RotateTypeUp || type == RotateType.RotateTypeAll)
        {
            SetBonesActive(_upBones, isActive);
        }
        if (type == RotateType.RotateTypeDown || type == RotateType.RotateTypeAll)
        {
            SetBonesActive(_downBones, isActive);
        }
    }

    public void PlayJumpEffect()
    {
        ReplayEffect(_jumpEffect);
    }

    public void PlayCollideEffect()
    {
        ReplayEffect(_collideEffect);
    }

    /// <summary>
    /// Null entries, such as an empty Inspector slot or a destroyed bone, are skipped rather than
    /// throwing.
    /// </summary>
    private void SetBonesActive(List<GameObject> bones, bool isActive)
    {
        foreach (GameObject bone in bones)
        {
            if (bone != null)
            {
                bone.SetActive(isActive);
            }
        }
    }

    /// <summary>
    /// An unassigned effect makes the call do nothing.
    /// </summary>
    private void ReplayEffect(GameObject effect)
    {
        if (effect == null)
        {
            return;
        }

        // Turning the object off first makes Unity run OnDisable and then OnEnable on its
        // components, so an effect still showing starts over; one that was off is simply switched
        // on.
        effect.SetActive(false);
        effect.SetActive(true);
    }
} // Class definition
