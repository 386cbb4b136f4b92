/*
 * Holds the player's scoring mode and time flow in one GameConfig reached through the static
 * GameConfigDataManager.Instance. Instance, Config and TimeSettings are readonly, so changes go
 * through the setters and last for the whole run.
 */
namespace ParkingGame.GameConfiguration
{
    public enum ScoringMode
    {
        Standard,
        Comfort
    }

    public enum TimeFlow
    {
        Increase,
        Decrease
    }

    public class TimeSettings
    {
        public TimeFlow TimeFlow { get; set; }
    }

    public class GameConfig
    {
        public ScoringMode ScoringMode { get; set; }
        public readonly TimeSettings TimeSettings = new TimeSettings();
    }

    /// <summary>
    /// The game's settings, as the player sets them.
    /// </summary>
    public class GameConfigDataManager
    {
        public static readonly GameConfigDataManager Instance = new GameConfigDataManager();

        public readonly GameConfig Config = new GameConfig();
    }
}
