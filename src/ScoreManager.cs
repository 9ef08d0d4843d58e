/*
 * Keeps each team's running score, shows it in that team's text label and copies it into the
 * shared GameDataSO asset. Awake zeroes the asset, so a new match does not begin with the previous
 * match's stored scores. The local counters start at zero with the component.
 */
using TMPro;
using UnityEngine;

public class ScoreManager : MonoBehaviour
{
    #region Visuals
    [SerializeField] private TextMeshProUGUI m_BlueTeamScoreText;
    [SerializeField] private TextMeshProUGUI m_RedTeamScoreText;
    [SerializeField] private GameDataSO m_GameData;
    #endregion

    #region Data
    private int m_RedTeamScore;
    private int m_BlueTeamScore;
    #endregion

    #region Properties
    public int RedTeamScore => m_RedTeamScore;
    public int BlueTeamScore => m_BlueTeamScore;
    #endregion

    #region Methods
    private void Awake()
    {
        m_GameData.BlueTeamScore = 0;
        m_GameData.RedTeamScore = 0;
    }
    #endregion

    #region Logic
    public void IncrementBlueTeamScore(int amount)
    {
        m_BlueTeamScore += amount;
        m_BlueTeamScoreText.text = m_BlueTeamScore.ToString();

        // The asset's setter clamps values below zero, so a negative total would appear on the
        // label but be stored as 0.
        m_GameData.BlueTeamScore = m_BlueTeamScore;
    }

    public void IncrementRedTeamScore(int amount)
    {
        m_RedTeamScore += amount;
        m_RedTeamScoreText.text = m_RedTeamScore.ToString();

        m_GameData.RedTeamScore = m_RedTeamScore;
    }
    #endregion
}
