/*
 * Menu controls that set how many humans and bots play. Each press writes straight into the kept
 * Manager and then refreshes both labels. Below the cap of six players a press adds a seat; at the
 * cap it turns one kind into the other.
 */
using UnityEngine;
using UnityEngine.UI;

public class NumberSelector : MonoBehaviour
{
    public Text numHuman;
    public Text numBot;
    public Manager manager;
    public bool isBotController;

    private void Awake()
    {
        // On a reloaded menu the kept Manager stands beside this scene's copy, which destroys
        // itself in its Start; the counts go to the kept one.
        GameObject[] managers = GameObject.FindGameObjectsWithTag("GameController");
        // Overrides any Manager assigned in the inspector.
        manager = (System.Array.Find(managers, m => m.scene.name == "DontDestroyOnLoad") ?? managers[0]).GetComponent<Manager>();
        UpdateText();
    }

    public void PlusHuman()
    {
        // At six players, adding a human turns a bot into a human instead. The humans-below-six
        // test ensures a bot exists to swap.
        if (manager.numberOfPlayers + manager.numberOfComputers < 6)
        {
            manager.numberOfPlayers += 1;
        }
        else if (manager.numberOfPlayers < 6)
        {
            manager.numberOfComputers--;
            manager.numberOfPlayers += 1;
        }
        UpdateText();
    }

    public void MinusHuman()
    {
        // Keeps at least one human seat.
        if (manager.numberOfPlayers > 1)
        {
            manager.numberOfPlayers--;
        }
        UpdateText();
    }

    public void PlusBot()
    {
        if (manager.numberOfPlayers + manager.numberOfComputers < 6)
        {
            manager.numberOfComputers += 1;
        }
        else if (manager.numberOfComputers < 5)
        {
            manager.numberOfPlayers--;
            manager.numberOfComputers += 1;
        }
        UpdateText();
    }

    public void MinusBot()
    {
        if (manager.numberOfComputers > 0)
        {
            manager.numberOfComputers--;
        }
        UpdateText();
    }

    private void UpdateText()
    {
        numBot.text = manager.numberOfComputers.ToString();
        numHuman.text = manager.numberOfPlayers.ToString();
    }
}
