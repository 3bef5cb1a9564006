/// <summary>
/// Only used as the type of GameStateManager.GameState; the code names no member, so it has none
/// and the state stays at its default 0.
/// </summary>
public enum GAME_STATE
{
}
