using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class OptionUIState : UIState
{
    public override void EnterState()
    {

    }

    /// <summary>
    /// Back and the main menu button return to the menu, replacing the top as GameOverUIState does.
    /// The music is left as it is.
    /// </summary>
    public override bool ReactToInput(InputType input, Stack<UIState> stateStack)
    {
        switch (input)
        {
            case (InputType.BACK_BUTTON):
            case (InputType.MAIN_MENU_BUTTON):
                stateStack.Pop();
                stateStack.Push(UIState.MAIN_MENU_STATE);
                SceneManager.LoadScene(UIManager.MAIN_MENU_SCENE_NAME);
                return true;

            default:
                return false;
        }
    }

    public override void UpdateState()
    {

    }

}
