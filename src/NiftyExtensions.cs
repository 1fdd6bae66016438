/*
 * Returns the component's existing T, adding one to its GameObject when absent.
 */
using UnityEngine;

public static class NiftyExtensions
{
    public static T Require<T>(this Component c) where T : Component
    {
        T result = c.GetComponent<T>();
        return (result != null ? result : c.gameObject.AddComponent<T>());
    }

}
