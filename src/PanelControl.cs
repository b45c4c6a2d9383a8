using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PanelControl : MonoBehaviour
{
    // Panel, в котором содержится информация об игре
    public GameObject panel;

    // Кнопка информации
    public GameObject infoButton;

    // Кнопка выхода из Unity
    public GameObject quitButton;

    // Кнопка магазина
    public GameObject shopButton;

	// Функция показа панели
    public void ShowPanel()
    {
        // Opening the info panel hides all three menu buttons so none of them can be pressed while
        // the panel covers the menu.
        panel.SetActive(true);
        quitButton.SetActive(false);
        shopButton.SetActive(false);
        infoButton.SetActive(false);
    }

    // Функция сокрытия панели
    public void HidePanel()
    {
        panel.SetActive(false);
        // Closing the panel always shows all three buttons again, whatever their state was before
        // it opened.
        quitButton.SetActive(true);
        shopButton.SetActive(true);
        infoButton.SetActive(true);
    }

    // Функция асинхронной загрузки главного меню
    public void GoToMenuScene()
    {
        StartCoroutine(LoadMenuAsync());
    }

    // Функция асинхронной загрузки главного меню
    private IEnumerator LoadMenuAsync()
    {
        // The scene name must match a scene added to the build; loading replaces the current
        // scene.
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync("ptp 1");

        // Пока сцена не будет загружена, возвращаем null
        while (!asyncLoad.isDone)
        {
            yield return null;
        }
    }
}
