/*
 * Persistent singleton that routes button and key input to a stack of UI states, where the top
 * state decides transitions and loads scenes. InitializeUI creates the shared state instances and
 * starts on the main menu. Each transition in the shown states pops the current top and pushes the
 * next, so the stack holds one state.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIManager : MonoBehaviour
{
    public static string MAIN_MENU_SCENE_NAME = "MainMenu";
    public static string OPTIONS_SCENE_NAME = "Options";
    public static string GAME_SCENE_NAME = "Game";
    public static string STARTING_CUT_SCENE_NAME = "StartingCutScene";
    public static string GAME_OVER_SCENE_NAME = "GameOver";

    private Stack<UIState> m_StateStack;

    private static UIManager m_Instance;
    public static UIManager Instance { get { return m_Instance; }}


    private void Awake()
    {
        if(m_Instance == null)
        {
            m_Instance = this;

            // Kept across scene loads so the state stack survives; a copy created when a scene
            // loads again is destroyed in the else branch.
            DontDestroyOnLoad(this.gameObject);

            InitializeUI();
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    private void InitializeUI()
    {
        m_StateStack = new Stack<UIState>();

        UIState.GAME_OVER_STATE = new GameOverUIState();
        UIState.GAME_STATE = new GameUIState();
        UIState.MAIN_MENU_STATE = new MainMenuUIState();
        UIState.OPTIONS_STATE = new OptionUIState();

        m_StateStack.Push(UIState.MAIN_MENU_STATE);
        m_StateStack.Peek().EnterState();
    }

    // Update is called once per frame
    void Update()
    {
        // Escape or joystick button 7 both count as the back button.
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Joystick1Button7))
        {
            BackButtonPressed();
        }
    }

    private void ReactToInput(InputType input)
    {
        if (m_StateStack.Peek().ReactToInput(input, m_StateStack))
        {
            // The new top state is entered only after a handled input.
            m_StateStack.Peek().EnterState();
        } 
    }

    public void GameOver()
    {
        // Acts only while in the game state, so repeated calls do not reload the game-over scene.
        if (m_StateStack.Peek().GetType() == typeof(GameUIState))
        {
            m_StateStack.Pop();

            m_StateStack.Push(UIState.GAME_OVER_STATE);
            m_StateStack.Peek().EnterState();

            SceneManager.LoadScene(GAME_OVER_SCENE_NAME);
        }
    }

    public void BackButtonPressed()
    {
        ReactToInput(InputType.BACK_BUTTON);
    }

    public void ExitButtonPressed()
    {
        ReactToInput(InputType.EXIT_BUTTON);
    }

    public void PlayButtonPressed()
    {
        ReactToInput(InputType.PLAY_BUTTON);
    }

    public void MainMenuButtonPressed()
    {
        ReactToInput(InputType.MAIN_MENU_BUTTON);
    }

}
