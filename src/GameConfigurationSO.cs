/*
 * Asset holding the match settings that other components read: the movement and placement grid
 * sizes, the points per block element, the match length in seconds and whether the match is 2v2.
 * Set2V2 and Set1v1 flip the mode flag on the shared asset, so every component that references the
 * same asset sees the change.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "GameConfiguration", menuName = "ScriptableObjects/Game Configuration")]
public class GameConfigurationSO : ScriptableObject
{
    #region Properties
    public int GridSizeXMov => m_GridXSizeMov;
    public int GridSizeZMov => m_GridZSizeMov;
    public int GridSizeXPlacement => m_GridSizeXBlockPlacement;
    public int GridSizeZPlacement => m_GridSizeZBlockPlacement;
    public int ScorePerBlockElement => m_ScorePerBlockElement;
    public float GameDuration => m_GameDuration;
    public bool Is2v2 => m_Is2v2;

    /// <summary>
    /// The movement area defaults to 12 by 8 cells and the placement grid to 10 by 8. GridManager
    /// builds its cell keys from the placement sizes.
    /// </summary>
    [SerializeField] private int m_GridXSizeMov = 12;
    [SerializeField] private int m_GridZSizeMov = 8;
    [SerializeField] private int m_GridSizeXBlockPlacement = 10;
    [SerializeField] private int m_GridSizeZBlockPlacement = 8;
    [SerializeField] private int m_ScorePerBlockElement = 100;
    [SerializeField] private float m_GameDuration = 60f;
    [SerializeField] private bool m_Is2v2;

    public void Set2V2()
    {
        m_Is2v2 = true;
    }

    public void Set1v1()
    {
        m_Is2v2 = false;
    }

    #endregion
}
