/*
 * Tracks which tile element sits in each cell of the placement grid and locks whole columns once
 * one team fills them. AddTile and RemoveTile map an element's world position to a cell. After
 * every add, PerformCheck sweeps the columns starting from that team's side and stops at the first
 * column that is not entirely that team's.
 */
using System.Collections.Generic;
using UnityEngine;

public class GridManager : MonoBehaviour
{
    /// <summary>
    /// Keys are whole-number cells (x, z), and null marks an empty cell. Awake fills
    /// GridSizeXPlacement × GridSizeZPlacement entries, which is 10 × 8 = 80 by default.
    /// </summary>
    private Dictionary<Vector2, TileElementController> m_Grid;

    [SerializeField] private GameConfigurationSO m_GameConfiguration;

    private void Awake()
    {
        m_Grid = new Dictionary<Vector2, TileElementController>();
        for (int i = 0; i < m_GameConfiguration.GridSizeXPlacement; i++)
        {
            for (int j = 0; j < m_GameConfiguration.GridSizeZPlacement; j++)
            {
                Vector2 pos = new Vector2(i, j);
                m_Grid.Add(pos, null);
            }
        }
    }

    public void RemoveTile(TileElementController tc)
    {
        Vector2 gridPos = GetRawPosition(tc.transform.position);
        m_Grid[gridPos] = null;
    }

    public void AddTile(TileElementController tc, Team_Id id)
    {
        Vector2 gridPos = GetRawPosition(tc.transform.position); //costa un po' di gestire la x perchè è tipo -1
        m_Grid[gridPos] = tc;

        PerformCheck(id);
    }

    private Vector2 GetRawPosition(Vector3 pos)
    {
        // World x is shifted down by one before rounding. For example, an element at world (3.2,
        // 0, 4.6) maps to cell (2, 5).
        return new Vector2(Mathf.RoundToInt(pos.x - 1), Mathf.RoundToInt(pos.z));
    }

    private void PerformCheck(Team_Id id)
    {
        switch (id)
        {
            case Team_Id.RED:
                for (int i = 0; i < m_GameConfiguration.GridSizeXPlacement; i++)
                {
                    // RED checks columns from x = 0 upward, and BLUE checks from the last column
                    // downward. A column is locked only when every column before it in that order
                    // is complete, so red filling column 1 locks nothing while column 0 still has
                    // a gap.
                    if (!PerformCheckForColumn(i, id)) return;
                }

                break;
            case Team_Id.BLUE:
                for (int i = m_GameConfiguration.GridSizeXPlacement - 1; i >= 0; i--)
                {
                    if (!PerformCheckForColumn(i, id)) return;
                }

                break;
        }
    }

    private bool PerformCheckForColumn(int x, Team_Id id)
    {
        for (int i = 0; i < m_GameConfiguration.GridSizeZPlacement; i++)
        {
            Vector2 pos = new Vector2(x, i);
            // A missing key, an empty cell or an element of another team each end the check for
            // this column with false.
            if (!m_Grid.TryGetValue(pos, out TileElementController tc))
            {
                return false;
            }

            if (tc == null)
            {
                return false;
            }

            if (tc.TeamId != id)
            {
                return false;
            }
        }

        //at the end if the row has a block for every cells means that the row is completed
        for (int i = 0; i < m_GameConfiguration.GridSizeZPlacement; i++)
        {
            Vector2 pos = new Vector2(x, i);
            if (m_Grid.TryGetValue(pos, out TileElementController tc))
            {
                // LockTile on an element forwards to its parent TileController, so a block with
                // several elements in this column is locked once for each of them.
                tc.LockTile();
            }
        }

        return true;
    }
}
