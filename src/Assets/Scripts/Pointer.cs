/*
 * Merges touch and mouse input: touches win when present, otherwise a held left mouse button
 * counts as one pointer; Position falls back to the mouse for indices past the touch count.
 */
using UnityEngine;

public static class Pointer
{
    public static int Count()
    {
        if (Input.touchCount > 0)
            return Input.touchCount;
        return Input.GetMouseButton(0) ? 1 : 0;
    }

    public static bool IsPointerDown()
    {
        return Count() > 0;
    }

    public static Vector2 Position(int index)
    {
        if (index < Input.touchCount)
            return Input.GetTouch(index).position;
        return Input.mousePosition;
    }
}
