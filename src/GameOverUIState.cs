/*
 * Game-over UI state: any input returns to the main menu, switching the state, scene and music.
 */
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class GameOverUIState : UIState
{
    public override void EnterState()
    {

    }

    public override bool ReactToInput(InputType input, Stack<UIState> stateStack)
    {
        // Popping before pushing keeps the stack at one state; returning true makes UIManager
        // enter the new top.
        stateStack.Pop();

        stateStack.Push(UIState.MAIN_MENU_STATE);

        SceneManager.LoadScene(UIManager.MAIN_MENU_SCENE_NAME);
        AudioManager.Instance.PlaySound("MainMenuLoop");
        AudioManager.Instance.StopSound("GameSound");

        return true;
    }

    public override void UpdateState()
    {
        
    }

}
