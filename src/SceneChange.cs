using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneChange : MonoBehaviour
{
    // Функция асинхронной загрузки игрового уровня
    private IEnumerator LoadGameSceneAsync()
    {
        // Loads the game scene by name, which must be in the build, replacing the current scene.
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync("ptp");

        // Пока сцена не будет загружена, возвращаем null
        while (!asyncLoad.isDone)
        {
            yield return null;
        }
    }

    // Вызов функции загрузки сцены
    public void GoToGameScene()
    {
        StartCoroutine(LoadGameSceneAsync());
    }
}
