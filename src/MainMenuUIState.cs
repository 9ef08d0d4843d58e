/*
 * Main-menu UI state that quits the application on back or exit and starts the game on play.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuUIState : UIState
{
    public override void EnterState()
    {
    
    }

    public override bool ReactToInput(InputType input, Stack<UIState> stateStack)
    {
        switch (input)
        {
            case (InputType.BACK_BUTTON):
            case (InputType.EXIT_BUTTON):
                Application.Quit();
                // The stack is unchanged, so UIManager calls EnterState on this same state again.
                return true;

            case (InputType.PLAY_BUTTON):
                stateStack.Pop();
                stateStack.Push(UIState.GAME_STATE);
                AudioManager.Instance.StopSound("MainMenuLoop");
                AudioManager.Instance.PlaySound("GameSound");
                SceneManager.LoadScene(UIManager.GAME_SCENE_NAME);
                return true;

            default:
                // Other inputs, such as the main-menu button, are ignored and leave the stack
                // untouched.
                return false;
        }
    }

    public override void UpdateState()
    {
        
    }

}
