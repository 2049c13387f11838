using UnityEngine;
using AOT;
using System;

/// <summary>
/// Marker attribute taking a delegate type; its constructor stores nothing.
/// </summary>
public sealed class MonoPInvokeCallbackAttribute : System.Attribute
{
    public MonoPInvokeCallbackAttribute(Type type)
    {
        // No need to implement anything.
    }
}
