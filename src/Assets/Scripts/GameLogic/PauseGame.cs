/*
 * Pauses by freezing Time.timeScale; IsPaused needs both the flag and a zero time scale, so other
 * code restoring timeScale also ends the pause.
 */
using UnityEngine;

public static class PauseGame
{
    private static bool paused;

    public static void Pause()
    {
        Time.timeScale = 0f;
        paused = true;
    }

    public static void Unpause()
    {
        Time.timeScale = 1f;
        paused = false;
    }

    public static bool IsPaused()
    {
        return paused && Time.timeScale == 0f;
    }
}
