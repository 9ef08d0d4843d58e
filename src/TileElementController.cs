/*
 * One cell of a block. It swaps materials on its renderer, counts overlaps with other tile
 * elements through its trigger, and records its team and whether it has been placed; GridManager
 * and TilesSpawner read these values. Lock requests are passed up to the parent TileController.
 */
using UnityEngine;

public class TileElementController : MonoBehaviour
{
    #region Visuals
    [SerializeField] private MeshRenderer m_TileMeshRenderer;
    private Material m_BaseMaterial;

    private const string TILE_ELEMENT_TAG = "TileElement";

    private int m_OverlappingCount;
    #endregion

    #region  Properties
    public bool IsOverlapping => m_OverlappingCount > 0;
    #endregion


    #region Data - private
    private TileController m_ParentController;
    private Team_Id m_TeamId;
    private bool m_IsPlaced;
    #endregion

    public Team_Id TeamId => m_TeamId;
    public bool IsPlaced => m_IsPlaced;

    #region Methods
    private void Awake()
    {
        m_BaseMaterial = m_TileMeshRenderer.material;
        m_OverlappingCount = 0;
        // The element has to be a direct child of its TileController.
        m_ParentController = transform.parent.GetComponent<TileController>();

    }



    #endregion

    #region Logic

    
    public void ChangeMaterial(Material m)
    {
        // The renderer's materials array is a copy, so it is edited and then assigned back. Slots
        // 0 and 1 both receive the material, so the mesh needs at least two material slots.
        Material[] mats = m_TileMeshRenderer.materials;
        mats[0] = m;
        mats[1] = m;
        m_TileMeshRenderer.materials = mats;
    }

    public void ChangeTeamId(Team_Id id, Material newBaseMaterial)
    {
        m_TeamId = id;
        m_BaseMaterial = newBaseMaterial;
    }

    public void LockTile()
    {
        m_ParentController.LockTile();
    }

    public void PlaceTile()
    {
        // Stays true once set. TilesSpawner treats a tile that has any placed element as no longer
        // waiting at the spawner.
        m_IsPlaced = true;
    }
    #endregion

    #region Events
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag(TILE_ELEMENT_TAG))
        {
            // A count, not a flag: leaving one TileElement keeps it set while another still overlaps.
            m_OverlappingCount++;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag(TILE_ELEMENT_TAG))
        {
            m_OverlappingCount--;
        }
    }
    #endregion


}
