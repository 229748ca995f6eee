/*
 * GameObject helpers: CreateChild makes a new empty child object, and SetLayerInChildren sets the
 * layer of the object and of everything below it, inactive objects included.
 */
using UnityEngine;

public static class GameObjectExtension
{
    public static GameObject CreateChild(this GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform, false);
        return child;
    }

    public static void SetLayerInChildren(this GameObject gameObject, int layer)
    {
        foreach (Transform child in gameObject.GetComponentsInChildren<Transform>(true))
        {
            child.gameObject.layer = layer;
        }
    }
}
