// The engine's part for the game's two scenes: builds the menu "ptp 1" and the game "ptp" with the
// objects, names, tags and fields that the scripts read, wires each button to the word that
// presses it, and does the host's physics (Table).
using System;
using System.Collections.Generic;
using Lean.Touch;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Register has to run before the first LoadSceneAsync, because Engine.Frame runs the builder it
/// finds under the scene's name in Engine.scenes, and a missing name throws. Each builder starts by
/// clearing buttons, so only the loaded scene's words can be pressed.
/// </summary>
public static class Scenes
{
    // The loaded scene's buttons by word: whether it can be pressed now, and its OnClick.
    public static Dictionary<string, (Func<bool> usable, Action click)> buttons = new Dictionary<string, (Func<bool>, Action)>();

    const string infoText = "Drop the pigs for points, end the turn to bank them; a Pig Out loses the round. First to 100 wins. (close)";

    public static void Register()
    {
        Engine.scenes["ptp 1"] = Menu;
        Engine.scenes["ptp"] = Game;
    }

    // Presses the button named by word; false where the scene has none, or it is hidden or off.
    public static bool Press(string word)
    {
        // usable is evaluated at the moment of the press, so it sees every SetActive and
        // interactable change the scripts have made since the scene was built.
        if (!buttons.TryGetValue(word, out var button) || !button.usable())
        {
            return false;
        }
        // click runs at once; a scene it asks for only loads at the end of the next Engine.Frame,
        // so the old scene's words stay in buttons until Wait runs.
        button.click();
        return true;
    }

    public static void Wait(float seconds)
    {
        // The frame count climbs while it is below seconds × 60, so Wait(5) runs 300 frames and a
        // fraction of a frame is rounded up to a whole one; each frame moves Engine.time on by
        // 1/60 s.
        for (int frame = 0; frame < seconds * 60; frame++)
        {
            Engine.Frame();
        }
    }

    static void Menu()
    {
        buttons.Clear();
        // The tests find this object by its GameController tag; both counts start at one.
        GameObject gameManager = new GameObject("GameManager") { tag = "GameController" };
        Manager manager = gameManager.AddComponent<Manager>();
        manager.numberOfPlayers = 1;
        manager.numberOfComputers = 1;
        gameManager.AddComponent<AudioSource>();

        GameObject infoButton = NewButton("InfoButton");
        GameObject shopButton = NewButton("ShopButton");
        GameObject quitButton = NewButton("QuitButton");
        // Both panels start inactive, so their Awake waits for the first SetActive(true), and
        // Wire's check keeps close, back, buy and restore dead until a script shows them.
        GameObject infoPanel = NewText("InfoPanel", infoText).gameObject;
        GameObject shopPanel = NewText("ShopPanel", "Remove ads (buy, restore, back)").gameObject;
        infoPanel.SetActive(false);
        shopPanel.SetActive(false);

        // One Canvas object carries all three controllers, and they share the same three button
        // objects; panel.panel and info.panelToOpen are the same InfoPanel.
        GameObject canvas = new GameObject("Canvas");
        InfoButton info = canvas.AddComponent<InfoButton>();
        PanelControl panel = canvas.AddComponent<PanelControl>();
        ShopControl shop = canvas.AddComponent<ShopControl>();
        info.panelToOpen = panel.panel = infoPanel;
        shop.panelToOpen = shopPanel;
        info.infoButton = panel.infoButton = shop.infoButton = infoButton;
        info.shopButton = panel.shopButton = shop.shopButton = shopButton;
        info.quitButton = panel.quitButton = shop.quitButton = quitButton;

        // Humans and Bots start empty; the tests read the player counts back from their text.
        NumberSelector selector = new GameObject("NumberSelector").AddComponent<NumberSelector>();
        selector.numHuman = NewText("Humans", "");
        selector.numBot = NewText("Bots", "");

        GameObject store = new GameObject("IAP");
        IAPManager iapManager = store.AddComponent<IAPManager>();
        iapManager.shopPanel = shop;
        iapManager.panelControl = panel;
        IAP iap = store.AddComponent<IAP>();

        SceneChange play = NewButton("PlayButton").AddComponent<SceneChange>();
        SoundToggle sound = NewSoundButton();

        Wire("info", infoButton, panel.ShowPanel);
        Wire("close", infoPanel, panel.HidePanel);
        Wire("shop", shopButton, shop.ShowPanel);
        Wire("back", shopPanel, shop.HidePanel);
        Wire("buy", shopPanel, iap.BuyRemoveAds);
        Wire("restore", shopPanel, iap.RestorePurchase);
        // The selector's object has no Button, so these four words work whenever it is active.
        Wire("+human", selector.gameObject, selector.PlusHuman);
        Wire("-human", selector.gameObject, selector.MinusHuman);
        Wire("+bot", selector.gameObject, selector.PlusBot);
        Wire("-bot", selector.gameObject, selector.MinusBot);
        Wire("play", play.gameObject, play.GoToGameScene);
        Wire("sound", sound.gameObject, sound.Toggle);
    }

    static void Game()
    {
        buttons.Clear();
        GameObject piggy1 = NewPig("Piggy1");
        GameObject piggy2 = NewPig("Piggy2");
        // Table is made after both pigs, and Engine.Frame calls FixedUpdate in the order objects
        // were made, so each pig's own FixedUpdate runs before Table settles it in the same frame.
        new GameObject("Table").AddComponent<Table>().pigs = new[] { piggy1.transform, piggy2.transform };

        GameObject dropper = new GameObject("DropPiggies");
        dropper.AddComponent<AudioSource>();
        LeanFingerSwipe swipe = dropper.AddComponent<LeanFingerSwipe>();
        DropPiggies drop = dropper.AddComponent<DropPiggies>();
        drop.squealNoise = new AudioClip();
        drop.piggy1 = piggy1;
        drop.piggy2 = piggy2;
        drop.TurnText = NewText("TurnText", "Player 1's turn").gameObject;
        drop.RollName = NewText("RollName", "").gameObject;
        drop.RollName.AddComponent<Animator>();
        drop.RollType = NewText("RollType", "").gameObject;
        drop.LastRollScore = NewText("LastRollScore", "Last Roll Score: 0").gameObject;
        drop.RoundScore = NewText("RoundScore", "Round Score: 0").gameObject;
        // Six slots in order, so players[0] is player 1; the object is named Score i for lookups,
        // while the Score component itself is named Player i.
        for (int i = 1; i <= 6; i++)
        {
            Score score = NewText("Score " + i, "Player " + i + ": ").gameObject.AddComponent<Score>();
            score.name = "Player " + i;
            drop.players.Add(score);
        }
        drop.winnerText = NewText("Winner", "");
        drop.winnerText.gameObject.SetActive(false);
        drop.DropButton = NewButton("Drop");
        drop.EndTurnButton = NewButton("EndTurn");

        PanelControl menu = NewButton("MenuButton").AddComponent<PanelControl>();
        InfoButton info = new GameObject("Canvas").AddComponent<InfoButton>();
        info.infoButton = NewButton("InfoButton");
        info.panelToOpen = NewText("InfoPanel", infoText).gameObject;
        info.panelToOpen.SetActive(false);
        SoundToggle sound = NewSoundButton();

        Wire("drop", drop.DropButton, drop.Drop);
        // swipe has no button object: it is usable while the LeanFingerSwipe is enabled, and it
        // calls the same Drop as the drop button.
        buttons["swipe"] = (() => swipe.enabled, drop.Drop);
        Wire("end", drop.EndTurnButton, () => drop.EndTurn(true));
        Wire("info", info.infoButton, info.ShowPanel);
        Wire("close", info.panelToOpen, info.HidePanel);
        Wire("menu", menu.gameObject, menu.GoToMenuScene);
        Wire("sound", sound.gameObject, sound.Toggle);
        // Gated only by the dropper object, which has no Button, so addscore and angles stay
        // usable while drop and end are off.
        Wire("addscore", dropper, drop.AddScore);
        Wire("angles", dropper, () =>
        {
            piggy1.GetComponent<calculateScore>().PrintAngle();
            piggy2.GetComponent<calculateScore>().PrintAngle();
        });
    }

    static void Wire(string word, GameObject button, Action click)
    {
        // A Button with interactable false gives false != false, so the word is off; an object
        // with no Button gives null != false, which is true, so only activeSelf counts.
        buttons[word] = (() => button.activeSelf && button.GetComponent<Button>()?.interactable != false, click);
    }

    static GameObject NewButton(string name)
    {
        // Any object made in a builder takes its scene name from Engine.loading, so it is removed
        // when the next scene loads.
        GameObject button = new GameObject(name);
        button.AddComponent<Button>();
        return button;
    }

    static Text NewText(string name, string text)
    {
        Text component = new GameObject(name).AddComponent<Text>();
        component.text = text;
        return component;
    }

    // Its audio is left unset, so the toggle finds the music on "GameManager".
    static SoundToggle NewSoundButton()
    {
        GameObject button = NewButton("SoundButton");
        SoundToggle toggle = button.AddComponent<SoundToggle>();
        toggle.muted = new Sprite { name = "muted" };
        toggle.unmuted = new Sprite { name = "unmuted" };
        toggle.buttonImage = button.AddComponent<Image>();
        toggle.buttonImage.sprite = toggle.unmuted;
        return toggle;
    }

    // A pig hangs above the table until the first drop; its side tracker is its own.
    static GameObject NewPig(string name)
    {
        GameObject pig = new GameObject(name);
        // Hangs at y = 35 because useGravity starts false; Table only moves pigs whose useGravity
        // is set.
        pig.transform.position = new Vector3(0, 35, 0);
        pig.AddComponent<Rigidbody>();
        pig.AddComponent<MeshCollider>();
        pig.AddComponent<calculateScore>().sideTracker = new GameObject(name + " side");
        return pig;
    }
}

/// <summary>
/// The host's physics: a pig whose gravity is on falls onto the table and comes to rest at
/// y = -12, keeping the rotation that Drop gave it. It runs after the pigs' FixedUpdate, as
/// Unity's physics step does.
/// </summary>
public class Table : MonoBehaviour
{
    public Transform[] pigs;

    private void FixedUpdate()
    {
        foreach (Transform pig in pigs)
        {
            // At or below -12 a pig is left alone; above it, the pig goes from y = 35 straight to
            // -12 in the first FixedUpdate after gravity is on, so a fall takes one frame.
            if (pig.GetComponent<Rigidbody>().useGravity && pig.position.y > -12)
            {
                pig.position = new Vector3(pig.position.x, -12, pig.position.z);
            }
        }
    }
}
