/*
 * Keeps a single wait-indicator object: Show creates it only when the reference is null or the
 * object was destroyed, and can mark it to survive scene loads; Close destroys it and clears the
 * reference.
 */
using UnityEngine;

public static class WaitIndicator
{
    private static GameObject indicator;

    public static void Show(bool keepOnLevelLoad)
    {
        if (indicator == null)
            indicator = new GameObject("WaitIndicator");
        if (keepOnLevelLoad)
            Object.DontDestroyOnLoad(indicator);
    }

    public static void Close()
    {
        if (indicator != null)
            Object.Destroy(indicator);
        indicator = null;
    }
}
