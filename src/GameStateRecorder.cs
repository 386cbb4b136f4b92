using UnityEngine;

/// <summary>
/// Records the level's objects, or replays them. Instance is null when the level has none.
/// </summary>
public class GameStateRecorder : MonoBehaviour
{
    public enum RecorderState
    {
        Recording,
        Replaying
    }

    public static GameStateRecorder Instance { get; private set; }

    public RecorderState State { get; set; }

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
    }
}
