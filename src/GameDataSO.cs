/*
 * Asset that carries the two team scores. Each setter clamps negative values to zero, so assigning
 * -5 stores 0.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Game Data", menuName = "ScriptableObjects/GameData")]
public class GameDataSO : ScriptableObject
{
    #region Properties
    public int RedTeamScore
    {
        get { return m_RedTeamScore; }
        set { m_RedTeamScore = value >= 0 ? value : 0; }
    }

    public int BlueTeamScore
    {
        get { return m_BlueTeamScore; }
        set { m_BlueTeamScore = value >= 0 ? value : 0; }
    }

    #endregion

    #region Data
    private int m_RedTeamScore;
    private int m_BlueTeamScore;
    #endregion
}
