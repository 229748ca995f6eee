/*
 * Shorthands for setting one or all components of a transform's position, scale or local Euler
 * angles; each reads the current vector, changes it and writes it back.
 */
using UnityEngine;

public static class TransformExtension
{
    public static void SetPosition(this Transform transform, float x, float y, float z)
    {
        transform.position = new Vector3(x, y, z);
    }

    public static void SetLocalPosition(this Transform transform, float x, float y, float z)
    {
        transform.localPosition = new Vector3(x, y, z);
    }

    public static void SetLocalPositionX(this Transform transform, float x)
    {
        Vector3 position = transform.localPosition;
        position.x = x;
        transform.localPosition = position;
    }

    public static void SetLocalPositionY(this Transform transform, float y)
    {
        Vector3 position = transform.localPosition;
        position.y = y;
        transform.localPosition = position;
    }

    public static void SetLocalPositionZ(this Transform transform, float z)
    {
        Vector3 position = transform.localPosition;
        position.z = z;
        transform.localPosition = position;
    }

    public static void SetLocalScale(this Transform transform, float x, float y, float z)
    {
        transform.localScale = new Vector3(x, y, z);
    }

    public static void SetLocalEulerAngleX(this Transform transform, float x)
    {
        Vector3 angles = transform.localEulerAngles;
        angles.x = x;
        transform.localEulerAngles = angles;
    }

    public static void SetLocalEulerAngleZ(this Transform transform, float z)
    {
        Vector3 angles = transform.localEulerAngles;
        angles.z = z;
        transform.localEulerAngles = angles;
    }

    /// <summary>
    /// Adds z degrees to the local Euler angle around z.
    /// </summary>
    public static void AddLocalEulerAngleZ(this Transform transform, float z)
    {
        Vector3 angles = transform.localEulerAngles;
        angles.z += z;
        transform.localEulerAngles = angles;
    }
}
