/*
 * Swaps between an info panel and the button that opens it. It also hides or restores the shop and
 * quit buttons, but only when both are assigned. Manager opens the panel on first launch as a
 * tutorial.
 */
using UnityEngine;

public class InfoButton : MonoBehaviour {

    public GameObject panelToOpen;
    public GameObject infoButton;

    public GameObject shopButton;
    public GameObject quitButton;

    public void ShowPanel()
    {
        if(quitButton != null && shopButton != null)
        {
            shopButton.SetActive(false);
            quitButton.SetActive(false);
        }
        infoButton.SetActive(false);
        panelToOpen.SetActive(true);
    }

    public void HidePanel()
    {
        if (quitButton != null && shopButton != null)
        {
            shopButton.SetActive(true);
            quitButton.SetActive(true);
        }
        infoButton.SetActive(true);
        panelToOpen.SetActive(false);
    }
}
