/*
 * Keeps the chosen counts of human and bot players alive across scene loads, and switches between
 * the game and menu scenes asynchronously. On start it keeps a single copy and opens the tutorial
 * panel on the very first run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Manager : MonoBehaviour
{
    public int numberOfPlayers;
    public int numberOfComputers;

    private void Start()
    {
        // When a kept copy already exists, this scene's copy removes itself, so the counts stay
        // with the first one.
        if (GameObject.FindGameObjectsWithTag("GameController").Length > 1)
        {
            Destroy(this.gameObject);
        }

        DontDestroyOnLoad(this.gameObject);
        // Cap the frame rate at 60
        Application.targetFrameRate = 60;
        
        // RanTutorial is written straight after this, so the panel opens only on the first launch.
        if(!PlayerPrefs.HasKey("RanTutorial"))
        {
            GameObject.Find("Canvas").GetComponent<InfoButton>().ShowPanel();
        }
        PlayerPrefs.SetInt("RanTutorial", 1);
        PlayerPrefs.Save();
    }

    public void GoToGameScene()
    {
        StartCoroutine(LoadGameSceneAsync());
    }

    public void GoToMenuScene()
    {
        StartCoroutine(LoadMenuAsync());
    }

    IEnumerator LoadGameSceneAsync()
    {
        // The loop only keeps the coroutine alive until loading ends; nothing runs after it.
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync("ptp");

        // Wait until the asynchronous scene fully loads
        while (!asyncLoad.isDone)
        {
            yield return null;
        }
    }

    IEnumerator LoadMenuAsync()
    {
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync("ptp 1");

        // Wait until the asynchronous scene fully loads
        while (!asyncLoad.isDone)
        {
            yield return null;
        }
    }
}
