// The example host: loads the menu, turns each typed word into the press of its button, runs 5 s
// of frames and prints the screen. An optional first argument seeds Random.
using System;
using System.Linq;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        if (args.Length > 0)
        {
            UnityEngine.Random.InitState(int.Parse(args[0]));
        }
        Scenes.Register();
        SceneManager.LoadSceneAsync("ptp 1");
        Show();
        string word;
        while ((word = Console.ReadLine()?.Trim()) != null && word != "quit")
        {
            if (word.Length == 0)
            {
                continue;
            }
            Console.WriteLine("> " + word);
            if (Scenes.Press(word))
            {
                Show();
            }
            else
            {
                Console.WriteLine("No " + word + " button to press here: the scene has none, or it is hidden or off.");
            }
        }
    }

    // Each active Text as "name: text", the active buttons, and each Image's sprite.
    static void Show()
    {
        Scenes.Wait(5);
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            Console.WriteLine(text.gameObject.name + ": " + text.text);
        }
        Console.WriteLine(string.Join(" ", UnityEngine.Object.FindObjectsOfType<Button>().Select(b => "[" + b.gameObject.name + (b.interactable ? "]" : ": off]"))));
        foreach (Image image in UnityEngine.Object.FindObjectsOfType<Image>())
        {
            Console.WriteLine(image.gameObject.name + " image: " + image.sprite.name);
        }
        Console.WriteLine();
    }
}
