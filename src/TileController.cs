/*
 * Controls one block made of tile elements through its states: lying free, highlighted, carried,
 * placed for a team and locked. m_State decides which material the highlight and restore calls
 * apply. PlayerAction calls ChangeTeamIdBlock and DragTile while carrying the block, then
 * ReleaseBlock. ReleaseBlock places the block and raises one score event per element, but only
 * when none of its elements overlaps another. GridManager locks the block through LockTile once a
 * column is complete.
 */
using System.Collections.Generic;
using UnityEngine;

public class TileController : MonoBehaviour
{
    #region Properties
    public bool IsGrabbed => m_IsGrabbed;
    public bool IsBlocked => m_IsBlocked;
    public List<TileElementController> TileElements => m_TileElements;
    #endregion

    #region Visuals
    /// <summary>
    /// Set by DragTile and cleared by ReleaseBlock. PlayerAction does not list grabbed tiles that
    /// enter its trigger.
    /// </summary>
    [SerializeField] private bool m_IsGrabbed;
    [SerializeField] private bool m_IsBlocked;

    [SerializeField] private Material m_DefaultMaterial;
    [SerializeField] private Material m_SelectableHighlight;
    [SerializeField] private Material m_UnselectableMaterialRed;
    [SerializeField] private Material m_UnselectableMaterialBlue;
    [SerializeField] private Material m_BlueTeamMat;
    [SerializeField] private Material m_RedTeamMat;
    [SerializeField] private List<TileElementController> m_TileElements;
    #endregion

    #region Data - private

    /// <summary>
    /// Each becomes 1 if any element sits at a positive local x (or z). This shrinks the drag
    /// bounds by one cell on that axis.
    /// </summary>
    private int m_XCountTileElements;
    private int m_ZCountTileElements;

    private TileControllerStates m_State;
    /// <summary>
    /// The team that last carried the block. It chooses the placed and locked materials.
    /// </summary>
    private Team_Id m_TileTeamId;

    [SerializeField] private GameConfigurationSO m_GameConfiguration;
    [SerializeField] private SolroRo.GameEventOneArgInt m_RedTeamScoredEvent;
    [SerializeField] private SolroRo.GameEventOneArgInt m_BlueTeamScoredEvent;
    #endregion

    private void Start()
    {
        m_XCountTileElements = 0;
        m_ZCountTileElements = 0;

        //this is to translate the tileElements to the correct position due to blocks height ==> the tileElements must be placed 
        for (int i = 0; i < m_TileElements.Count; i++)
        {
            // Only positive offsets count. For example, an L-shaped block with elements at local
            // (0,0), (1,0) and (0,1) sets both counts to 1.
            if (m_TileElements[i].transform.localPosition.x > 0)
            {
                m_XCountTileElements = 1;
            }
            if (m_TileElements[i].transform.localPosition.z > 0)
            {
                m_ZCountTileElements = 1;
            }
        }
    }

    #region Logic
    public void HighlightTile()
    {
        // States without a case here, such as GRABBED and BLOCKED, keep their current material.
        switch (m_State)
        {
            case TileControllerStates.NOT_PLACED:
                m_State = TileControllerStates.SELECTABLE_NOT_PLACED;
                ChangeMaterial(m_SelectableHighlight);
                break;
            case TileControllerStates.PLACED:
                m_State = TileControllerStates.SELECTABLE_PLACED;
                ChangeMaterial(m_SelectableHighlight);
                break;
        }
    }

    public void RestoreTileMaterial()
    {
        switch (m_State)
        {
            // A carried block goes back to NOT_PLACED with the default material, even if it had
            // been placed before this drag.
            case TileControllerStates.GRABBED:
                m_State = TileControllerStates.NOT_PLACED;
                ChangeMaterial(m_DefaultMaterial);
                break;
            case TileControllerStates.SELECTABLE_NOT_PLACED:
                m_State = TileControllerStates.NOT_PLACED;
                ChangeMaterial(m_DefaultMaterial);
                break;
            case TileControllerStates.SELECTABLE_PLACED:
                m_State = TileControllerStates.PLACED;
                // A placed block returns to its team colour. Any team value other than RED or BLUE
                // leaves the highlight material in place.
                if (m_TileTeamId == Team_Id.RED)
                {
                    ChangeMaterial(m_RedTeamMat);
                }
                else if (m_TileTeamId == Team_Id.BLUE)
                {
                    ChangeMaterial(m_BlueTeamMat);
                }
                break;
            default:
                break;

        }
    }

    /// <summary>
    /// Returns true if the block can be placed, false if not
    /// </summary>
    public bool ReleaseBlock()
    {
        // The grabbed flag is cleared before the overlap check, so a refused drop also ends the
        // grabbed state.
        m_IsGrabbed = false;

        for (int i = 0; i < m_TileElements.Count; i++)
        {
            // A single overlapping element is enough to refuse the whole block.
            if (m_TileElements[i].IsOverlapping)
            {
                RestoreTileMaterial();
                return false;
            }
        }

        PlaceTile();
        return true;
    }

    /// <summary>
    /// Metodo chiamato in quanto riga/colonna completata
    /// </summary>
    public void LockTile()
    {
        // HighlightTile and RestoreTileMaterial have no case for BLOCKED, so the locked colour set
        // here stays.
        m_State = TileControllerStates.BLOCKED;
        m_IsBlocked = true;
        switch (m_TileTeamId)
        {
            case Team_Id.RED:
                ChangeMaterial(m_UnselectableMaterialRed);
                break;
            case Team_Id.BLUE:
                ChangeMaterial(m_UnselectableMaterialBlue);
                break;
        }
    }

    public void DragTile(Vector3 entityPos, Team_Id id)
    {
        m_State = TileControllerStates.GRABBED;


        // Snaps the block to whole cells and lifts it to y = 0.3 while carried. For example, a
        // player at (4.6, 0, 2.4) puts the block at (5, 0.3, 2) before clamping.
        Vector3 tgt = new Vector3(Mathf.RoundToInt(entityPos.x), 0.3f, Mathf.RoundToInt(entityPos.z));
        tgt = CheckValidPosInGrid(tgt);
        m_TileTeamId = id;
        transform.position = tgt;
        m_IsGrabbed = true;

    }

    public void ChangeTeamIdBlock(Team_Id id)
    {
        // Each element records the team and that team's material as its base. The visible material
        // is not changed here.
        foreach (TileElementController tc in m_TileElements)
        {
            switch (id)
            {
                case Team_Id.RED:
                    tc.ChangeTeamId(id, m_RedTeamMat);
                    break;
                case Team_Id.BLUE:
                    tc.ChangeTeamId(id, m_BlueTeamMat);
                    break;
            }
        }
    }


    private void PlaceTile()
    {
        m_State = TileControllerStates.PLACED;
        switch (m_TileTeamId)
        {
            case Team_Id.RED:
                ChangeMaterial(m_RedTeamMat);
                for (int i = 0; i < m_TileElements.Count; i++)
                {
                    // Raises the score event once per element. A four-element block at the default
                    // 100 points per element gives four raises of 100.
                    m_RedTeamScoredEvent.Raise(m_GameConfiguration.ScorePerBlockElement);
                }
                break;
            case Team_Id.BLUE:
                ChangeMaterial(m_BlueTeamMat);
                for (int i = 0; i < m_TileElements.Count; i++)
                {
                    m_BlueTeamScoredEvent.Raise(m_GameConfiguration.ScorePerBlockElement);
                }
                break;
        }
        foreach (TileElementController tc in m_TileElements)
        {
            tc.PlaceTile();
        }
        // Sets the block back down to y = 0.01 after it was carried at 0.3.
        UpdateYPos(0.01f);
    }

    private void UpdateYPos(float y)
    {
        Vector3 pos = transform.position;
        pos.y = y;
        transform.position = pos;
    }

    private void ChangeMaterial(Material mat)
    {
        for (int i = 0; i < m_TileElements.Count; i++)
        {
            m_TileElements[i].ChangeMaterial(mat);
        }
    }


    private Vector3 CheckValidPosInGrid(Vector3 newPos)
    {
        // Clamps against the movement grid minus the block's extra width. With 12 × 8 and both
        // counts at 1, x stays within 0 to 10 and z within 0 to 6.
        if (newPos.x > m_GameConfiguration.GridSizeXMov - 1 - m_XCountTileElements)
        {
            newPos.x = m_GameConfiguration.GridSizeXMov - 1 - m_XCountTileElements;
        }
        if (newPos.x < 0)
        {
            newPos.x = 0;
        }
        if (newPos.z > m_GameConfiguration.GridSizeZMov - 1 - m_ZCountTileElements)
        {
            newPos.z = m_GameConfiguration.GridSizeZMov - 1 - m_ZCountTileElements;
        }
        if (newPos.z < 0)
        {
            newPos.z = 0;
        }

        return newPos;
    }

    #endregion
}
