using UnityEngine;

/// <summary>
/// The car's gear as the player sets it.
/// </summary>
public class PlayerInput : MonoBehaviour
{
    public static PlayerInput Instance { get; private set; }

    public bool IsReverse { get; private set; }

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
    }

    public void GearUp()
    {
        IsReverse = false;
    }

    public void GearDown()
    {
        IsReverse = true;
    }
}
