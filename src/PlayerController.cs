/*
 * Holds a player's joystick number, which is used to build input names, and the player's team.
 * Both are set in the Inspector and read by the other player components.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    #region Properties
    public int PlayerNumber => m_PlayerNumber;
    public Team_Id PlayerTeamId => m_PlayerTeamId;

    #endregion

    #region Visuals
    [SerializeField] private int m_PlayerNumber = 1;
    [SerializeField] private Team_Id m_PlayerTeamId;
    #endregion


}
