/*
 * Swaps the shop panel against the info, shop and quit buttons: each method sets the panel to one
 * active state and all three buttons to the opposite.
 */
using UnityEngine;

public class ShopControl : MonoBehaviour
{
    // Панель, отображающая магазин
    public GameObject panelToOpen;

    // Кнопка информации
    public GameObject infoButton;

    // Кнопка магазина
    public GameObject shopButton;

    // Кнопка выхода
    public GameObject quitButton;

    // Показ магазина
    public void ShowPanel()
    {
        panelToOpen.SetActive(true);
        shopButton.SetActive(false);
        quitButton.SetActive(false);
        infoButton.SetActive(false);
    }

    // Скрытие магазина
    public void HidePanel()
    {
        // Undoes each SetActive call made in ShowPanel.
        panelToOpen.SetActive(false);
        shopButton.SetActive(true);
        quitButton.SetActive(true);
        infoButton.SetActive(true);
    }
}
