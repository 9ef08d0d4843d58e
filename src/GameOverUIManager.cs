/*
 * Shows the match result on the game-over screen by comparing the two team scores read from the
 * shared game data.
 */
using UnityEngine;
using TMPro;

public class GameOverUIManager : MonoBehaviour
{
    [SerializeField] TextMeshProUGUI m_WinnerText;

    [SerializeField] GameDataSO m_GameData;

    void Awake ()
    {
        // Cleared in Awake so no leftover text shows before Start fills it in.
        m_WinnerText.text = "";
    }

    // Start is called before the first frame update
    void Start()
    {
        int blueScore = m_GameData.BlueTeamScore;
        int redScore = m_GameData.RedTeamScore;

        // The higher score wins; equal scores, including both zero, give a tie.
        if(blueScore > redScore)
        {
            m_WinnerText.text = "Green Team wins: " + blueScore;
        }
        else if (blueScore < redScore)
        {
            m_WinnerText.text = "Red Team wins: " + redScore;
        }
        else
        {
            m_WinnerText.text = "Tie";
        }
    }
}
