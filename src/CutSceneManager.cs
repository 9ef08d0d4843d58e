/*
 * Plays the assigned video as soon as the object wakes. After the clip's length plus a tenth of a
 * second, it loads the main menu scene named by UIManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Video;

public class CutSceneManager : MonoBehaviour
{
    #region Visuals
    [SerializeField] private VideoPlayer m_VideoPlayer;
    #endregion

    #region Data
    private double duration;
    #endregion
    private void Awake()
    {
        duration = m_VideoPlayer.clip.length;
        StartCoroutine(LoadNextScene());
    }

    private IEnumerator LoadNextScene()
    {
        m_VideoPlayer.Play();
        yield return new WaitForSeconds((float)duration + 0.1f);
        SceneManager.LoadScene(UIManager.MAIN_MENU_SCENE_NAME);
    }
}
