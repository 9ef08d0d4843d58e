/*
 * Keeps one unplaced tile waiting at the spawner. When the trigger state shows no unplaced tile
 * there, Update instantiates a random prefab from the list at the spawner's position. It marks the
 * spot as taken in the same frame, so only one tile is spawned.
 */
using System.Collections.Generic;
using UnityEngine;

public class TilesSpawner : MonoBehaviour
{
    #region Visuals
    [SerializeField] private List<GameObject> m_SpawnableTiles;
    #endregion

    #region Data - Private
    private bool m_IsOverlappingNotPlacedTile;
    #endregion

    #region  Constants
    private const string TILE_TAG = "Tile";
    #endregion

    #region Methods
    private void Update()
    {
        if (!m_IsOverlappingNotPlacedTile)
        {
            m_IsOverlappingNotPlacedTile = true;
            // The integer form of Random.Range excludes its upper bound, so the index runs from 0
            // to Count - 1.
            int rnd = Random.Range(0, m_SpawnableTiles.Count);
            Instantiate(m_SpawnableTiles[rnd], transform.position, Quaternion.identity);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag(TILE_TAG))
        {
            // A tile leaving the trigger frees the spot, so the next Update spawns another tile.
            m_IsOverlappingNotPlacedTile = false;
        }
    }
    
    private void OnTriggerStay(Collider other)
    {
        if (other.CompareTag(TILE_TAG))
        {
            TileController tc = other.GetComponent<TileController>();
            
            bool isPlaced = false;
            // A tile counts as placed if any of its elements is placed. A placed tile over the
            // spawner therefore lets a new tile appear on top of it.
            foreach(TileElementController tElement in tc.TileElements)
            {
                if(tElement.IsPlaced)
                {
                    isPlaced = true;
                    break;
                }
            }

            if(isPlaced)
            {
                m_IsOverlappingNotPlacedTile = false;
            }
            else
            {
                m_IsOverlappingNotPlacedTile = true;
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag(TILE_TAG))
        {
            // Any tile entering marks the spot as taken, including a tile a player carries over
            // the spawner.
            m_IsOverlappingNotPlacedTile = true;
        }
    }


    #endregion
}
