using UnityEngine;

/// <summary>
/// The player's touches on the screen.
/// </summary>
public static class GameTouch
{
    /// <summary>
    /// True in the frame the screen is pressed.
    /// </summary>
    public static bool OnPointerDown => Input.GetMouseButtonDown(0);
}
