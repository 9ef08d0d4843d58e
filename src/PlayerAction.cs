/*
 * Lets one player pick up, carry and drop tiles. Trigger events keep a list of nearby tiles that
 * are neither locked nor grabbed. Each frame the nearest one is highlighted as selectable. Holding
 * joystick buttons 4 and 5 together grabs that tile and drags it to the player's position;
 * releasing either button tries to place it and registers its elements with the GridManager.
 * Update runs selection first, then dragging, which reads the selection, then release.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerAction : MonoBehaviour
{
    #region Constants
    private const string TILE_TAG = "Tile";
    #endregion

    #region Data - private
    /// <summary>
    /// The tile being carried. It is set when a drag starts and cleared on release.
    /// </summary>
    private TileController m_CurrentlyGrabbed;
    private TileController m_SelectableTile;
    private bool m_IsDragging;

    private List<TileController> m_OverlappedObjectsList;

    private PlayerController m_PlayerController;

    private string m_Button4string;
    private string m_Button5string;

    private GridManager m_GridManager;

    /// <summary>
    /// Stays true from the first dragging frame until release, so the grabbed tile's elements are
    /// removed from the grid only once per drag.
    /// </summary>
    private bool m_CurrentlyGrabbedRemovedFromGrid;
    #endregion

    #region Methods
    private void Awake()
    {
        m_IsDragging = false;

        m_OverlappedObjectsList = new List<TileController>();

        m_PlayerController = gameObject.transform.parent.GetComponent<PlayerController>();

        // Builds the input key names for this player. Player 2, for example, reads "joystick 2
        // button 4" and "joystick 2 button 5".
        m_Button4string = "joystick " + m_PlayerController.PlayerNumber + " button 4";
        m_Button5string = "joystick " + m_PlayerController.PlayerNumber + " button 5";

        m_GridManager = FindObjectOfType<GridManager>();
    }

    private void Update()
    {
        HighlightSelectableTile();
        HandleDragging();
        HandleReleaseDraggingComand();
    }
    #endregion

    #region Logic
    private void HandleReleaseDraggingComand()
    {
        if (!IsDragComboOn() && m_IsDragging)
        {
            m_IsDragging = false;
            m_CurrentlyGrabbedRemovedFromGrid = false;
            // ReleaseBlock returns false when any element still overlaps another tile element. In
            // that case the block is not re-added to the grid, since its cells were cleared when
            // the drag began.
            if (m_CurrentlyGrabbed.ReleaseBlock())
            {
                foreach (TileElementController tc in m_CurrentlyGrabbed.TileElements)
                {
                    // Each added element triggers a column check for this player's team.
                    m_GridManager.AddTile(tc, m_PlayerController.PlayerTeamId);
                }
            }
            m_CurrentlyGrabbed = null;
            m_SelectableTile = null;
        }
    }

    private void HandleDragging()
    {
        if (IsDragComboOn())
        {
            // A drag begins from the highlighted tile. On later frames it continues with the
            // carried tile, because the selection is cleared while m_IsDragging is set.
            if (m_SelectableTile != null || m_CurrentlyGrabbed!=null)
            {
                if(!m_CurrentlyGrabbedRemovedFromGrid)
                {
                    m_CurrentlyGrabbedRemovedFromGrid = true;
                    m_CurrentlyGrabbed = m_SelectableTile;
                    foreach(TileElementController tc in m_CurrentlyGrabbed.TileElements)
                    {
                        m_GridManager.RemoveTile(tc);
                    }
                }
                m_IsDragging = true;
                // The block takes the player's team on every frame it is carried, so a tile picked
                // up from the other team becomes this team's.
                m_CurrentlyGrabbed.ChangeTeamIdBlock(m_PlayerController.PlayerTeamId);
                m_CurrentlyGrabbed.DragTile(transform.position, m_PlayerController.PlayerTeamId);
            }
        }
    }

    private void HighlightSelectableTile()
    {
        // With nothing in range, or while dragging, no tile is selectable.
        if (m_OverlappedObjectsList.Count <= 0 || m_IsDragging)
        {
            m_SelectableTile = null;
            return;
        }



        // Picks the overlapped tile whose centre is nearest the player. Because the comparison is
        // strict, a tie keeps the tile that comes earlier in the list.
        float minMagnitude = Mathf.Infinity;
        TileController tmpSelectableTile = null;
        foreach (TileController tc in m_OverlappedObjectsList)
        {
            Vector3 direction = tc.transform.position - transform.position;
            float mag = direction.magnitude;
            if (mag < minMagnitude)
            {
                tmpSelectableTile = tc;
                minMagnitude = mag;
            }

        }

        // A selection that has been locked since is dropped.
        if (m_SelectableTile != null && m_SelectableTile.IsBlocked) m_SelectableTile = null;

        if (tmpSelectableTile != null)
        {
            // A locked nearest tile is not selected. The previous selection then stays
            // highlighted.
            if (!tmpSelectableTile.IsBlocked)
            {
                if (m_SelectableTile != null)
                {
                    // The old selection's material is restored before the new one is highlighted.
                    // If the same tile is nearest again, it is reset and re-highlighted every
                    // frame.
                    m_SelectableTile.RestoreTileMaterial();
                }
                m_SelectableTile = tmpSelectableTile;
                m_SelectableTile.HighlightTile();
            }
        }




    }

    private bool IsDragComboOn()
    {
        // Buttons 4 and 5 must both be held, so releasing either one ends the drag on the next
        // frame.
        return Input.GetKey(m_Button4string) && Input.GetKey(m_Button5string);
    }
    #endregion

    #region Events
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag(TILE_TAG))
        {
            TileController tile = other.GetComponent<TileController>();
            
            // Blocked or grabbed tiles are not added, and they keep their look on exit.
            if (tile.IsBlocked || tile.IsGrabbed) return;

            // Each tile is listed only once, even if its trigger enters more than once.
            if (!m_OverlappedObjectsList.Contains(tile))
            {
                m_OverlappedObjectsList.Add(tile);
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag(TILE_TAG))
        {
            TileController tile = other.GetComponent<TileController>();
            // A tile that leaves is out of reach, so it is no longer listed or selected.
            if (m_SelectableTile == tile) m_SelectableTile = null;
            if (tile.IsBlocked || tile.IsGrabbed)
            {
                m_OverlappedObjectsList.Remove(tile);
                return;
            }

            if (m_OverlappedObjectsList.Contains(tile))
            {
                // Gives a tile that may have been highlighted while in range its normal look back.
                tile.RestoreTileMaterial();
                m_OverlappedObjectsList.Remove(tile);
            }
        }
    }

    #endregion
}
