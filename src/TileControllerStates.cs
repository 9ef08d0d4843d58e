/// <summary>
/// The states of a TileController. A new block starts NOT_PLACED.
/// </summary>
public enum TileControllerStates
{
    NOT_PLACED,
    SELECTABLE_NOT_PLACED,
    PLACED,
    SELECTABLE_PLACED,
    GRABBED,
    BLOCKED
}
