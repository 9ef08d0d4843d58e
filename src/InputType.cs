/// <summary>
/// The UI inputs UIManager hands to the current UIState.
/// </summary>
public enum InputType
{
    BACK_BUTTON,
    EXIT_BUTTON,
    PLAY_BUTTON,
    MAIN_MENU_BUTTON
}
