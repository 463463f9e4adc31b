/*
 * Finds the first enabled camera with the requested projection, in the order FindObjectsOfType
 * returns them, or null when none matches.
 */
using UnityEngine;

public static class CameraSelector
{
    public static Camera GetOrtho()
    {
        return FindCamera(true);
    }

    public static Camera GetPerspective()
    {
        return FindCamera(false);
    }

    static Camera FindCamera(bool orthographic)
    {
        foreach (Camera camera in Object.FindObjectsOfType<Camera>())
        {
            if (camera.enabled && camera.orthographic == orthographic)
                return camera;
        }
        return null;
    }
}
