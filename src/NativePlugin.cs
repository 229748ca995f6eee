/*
 * Creates the Android Java object for a native plugin by inserting the given class name into a
 * fixed package format; an empty name skips creation and leaves _androidPlugin null.
 */
using UnityEngine;
using System;

public class NativePlugin : MonoBehaviour {
    private const string ANDROIND_CLASS_NAME_FORMAT = "jp.wellevik.Tofu.{0}";
    protected AndroidJavaObject _androidPlugin;
    public void Init(Func<string, IntPtr> init, string androindClassName = "")
    {
        if (!string.IsNullOrEmpty(androindClassName))
        {
            string javaClassName = string.Format(ANDROIND_CLASS_NAME_FORMAT, androindClassName);
            Debug.Log("ネイティブプラグイン名 : " + javaClassName);
            _androidPlugin = new AndroidJavaObject(javaClassName);
        }
    }

}
