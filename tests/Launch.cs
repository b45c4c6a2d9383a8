using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test begins from a fresh launch: no stored prefs, nothing left from the test before, the
/// menu loaded from Scenes as the example loads it, and the console captured.
/// </summary>
public abstract class Launch
{
    protected static readonly Vector3 Dot = new Vector3(0, 0, 90);
    protected static readonly Vector3 Blank = new Vector3(0, 0, -90);
    protected static readonly Vector3 Back = new Vector3(60, 0, 0);
    protected static readonly Vector3 Standing = new Vector3(-80, 0, 0);
    protected static readonly Vector3 Snouter = new Vector3(-45, 0, 0);
    protected static readonly Vector3 Jowler = new Vector3(-30, 0, 0);

    protected readonly StringWriter console = new StringWriter();

    protected Launch()
    {
        Console.SetOut(console);
        PlayerPrefs.DeleteAll();
        Application.platform = RuntimePlatform.LinuxPlayer;
        UnityEngine.Random.InitState(1);
        Scenes.Register();
        Relaunch();
    }

    // A new launch: the GameManager kept from the last one goes with the rest.
    protected static void Relaunch()
    {
        GameObject kept = GameObject.Find("GameManager");
        if (kept != null)
        {
            UnityEngine.Object.Destroy(kept);
        }
        SceneManager.LoadSceneAsync("ptp 1");
        Scenes.Wait(0.1f);
    }

    // Presses as the example does: each word, then 5 s of frames.
    protected static void Press(params string[] words)
    {
        foreach (string word in words)
        {
            Assert.True(Scenes.Press(word), word);
            Scenes.Wait(5);
        }
    }

    protected static void Roll(Vector3 pose1, Vector3 pose2)
    {
        Assert.True(Scenes.Press("drop"));
        Land(pose1, pose2);
    }

    // Lays the dropped pigs in the given poses before the next frame, and runs the two frames that
    // bring them to rest and score them.
    protected static void Land(Vector3 pose1, Vector3 pose2)
    {
        Lay(pose1, pose2);
        Engine.Frame();
        Engine.Frame();
    }

    protected static void Lay(Vector3 pose1, Vector3 pose2)
    {
        GameObject.Find("Piggy1").transform.rotation = Quaternion.Euler(pose1);
        GameObject.Find("Piggy2").transform.rotation = Quaternion.Euler(pose2);
    }

    protected static string Text(string name)
    {
        return GameObject.Find(name).GetComponent<Text>().text;
    }

    protected static bool Shown(string name)
    {
        return GameObject.Find(name) != null;
    }
}
