using System.Collections.Generic;

/// <summary>
/// One screen of the UI. UIManager keeps the states on a stack and hands each input to the top one;
/// the shared instances are created by UIManager.InitializeUI.
/// </summary>
public abstract class UIState
{
    #region Constants
    public static UIState GAME_OVER_STATE;
    public static UIState GAME_STATE;
    public static UIState MAIN_MENU_STATE;
    public static UIState OPTIONS_STATE;
    #endregion

    #region Methods
    public abstract void EnterState();

    /// <summary>
    /// Returns true when the state changed the stack, so the new top runs EnterState.
    /// </summary>
    public abstract bool ReactToInput(InputType input, Stack<UIState> stateStack);

    public abstract void UpdateState();
    #endregion
}
