/*
 * Base button whose OnClick raises onClick; subclasses call base first, so listeners run before
 * their own action.
 */
using UnityEngine;
using System;

public class ButtonAssistant: MonoBehaviour
{
    public event Action onClick = () => {};

    protected virtual void Awake()
    {
    }

    protected virtual void OnClick()
    {
        this.onClick();
    }
}
