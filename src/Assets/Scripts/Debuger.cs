/*
 * Forwards error messages unchanged to Unity's Debug.LogError.
 */
using UnityEngine;

public static class Debuger
{
    public static void LogError(object message)
    {
        Debug.LogError(message);
    }
}
