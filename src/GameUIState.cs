/*
 * Game-play UI state that handles no input, so UIManager never runs a transition from it.
 */
using System.Collections;
using System.Collections.Generic;

public class GameUIState : UIState
{
    public override void EnterState()
    {
        
    }

    public override bool ReactToInput(InputType input, Stack<UIState> stateStack)
    {
        return false;
    }

    public override void UpdateState()
    {
        
    }

}
