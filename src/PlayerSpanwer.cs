/*
 * At start, spawns the team players from the prefab lists at fixed spawn points, following the
 * mode set in the configuration asset. Spawn points 0 and 1 are used for red and points 2 and 3
 * for blue.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerSpanwer : MonoBehaviour
{
    #region Visuals
    [SerializeField] private List<Transform> m_PlayersSpawningPositions;
    [SerializeField] private List<GameObject> m_RedTeamPlayers;
    [SerializeField] private List<GameObject> m_BlueTeamPlayers;
    #endregion

    #region Data
    [SerializeField] GameConfigurationSO m_GameConfiguration;
    #endregion

    #region Methods
    private void Start()
    {
        if (m_GameConfiguration.Is2v2)
        {
            // In 2v2, the first two prefabs of each team list and all four spawn points are used.
            // Red player i goes to point i and blue player i to point i + 2.
            for (int i = 0; i < 2; i++)
            {
                Vector3 pos = m_PlayersSpawningPositions[i].position;
                Instantiate(m_RedTeamPlayers[i], pos, Quaternion.identity);
            }

            for (int i = 0; i < 2; i++)
            {
                Vector3 pos = m_PlayersSpawningPositions[i + 2].position; 
                Instantiate(m_BlueTeamPlayers[i], pos, Quaternion.identity);
            }
        }
        else
        {
            // In 1v1, only the first prefab of each team is used, placed at point 0 for red and
            // point 2 for blue. Points 1 and 3 stay empty.
            Vector3 pos = m_PlayersSpawningPositions[0].position;
            Instantiate(m_RedTeamPlayers[0], pos, Quaternion.identity);
            pos = m_PlayersSpawningPositions[2].position;
            Instantiate(m_BlueTeamPlayers[0], pos, Quaternion.identity);
        }
    }
    #endregion
}
