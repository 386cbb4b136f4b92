/// <summary>
/// The state the game-state recorder keeps for one object.
/// </summary>
public interface IObjectState
{
}
