using ParkingGame.GameConfiguration;
using UnityEngine;
using Xunit;

// The tests share the engine's world and the game's singletons, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty world and the game's default settings, and builds its scenes
/// as the example does.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Engine.Clear();
        GameConfig config = GameConfigDataManager.Instance.Config;
        config.ScoringMode = ScoringMode.Standard;
        config.TimeSettings.TimeFlow = TimeFlow.Increase;
    }
}
