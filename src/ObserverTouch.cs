using UnityEngine;

/// <summary>
/// One touch event on a control's collider, as the game's touch input reports it.
/// </summary>
public class ObserverTouch
{
    /// <summary>
    /// The touch's movement in world space since its last event.
    /// </summary>
    public Vector3 deltaWorldPosition;
}
