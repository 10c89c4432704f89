using System;
using System.IO;
using System.Threading;
using Firebase.Auth;
using Firebase.Database;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Engine state is static: each test starts with no objects, no prefs, English, online, no touches, an empty database.
public abstract class Sahne
{
    /// <summary>
    /// Collects Console output, which the constructor redirects here per test.
    /// </summary>
    protected StringWriter log = new StringWriter();

    protected Sahne()
    {
        // Assigning rather than adding drops any sceneLoaded handler an earlier test attached.
        SceneManager.sceneLoaded = Program.Oyun;
        // The frame completes the load, so objects from the previous test are gone.
        SceneManager.LoadScene("test", LoadSceneMode.Single);
        Host.Frame();
        PlayerPrefs.DeleteAll();
        Input.touches = new UnityEngine.Touch[0];
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Application.systemLanguage = SystemLanguage.English;
        Screen.width = 480;
        Screen.height = 800;
        Time.deltaTime = 0.1f;
        // Fresh Firebase instances give each test an empty database and no signed-in user.
        FirebaseDatabase.DefaultInstance = new FirebaseDatabase();
        FirebaseAuth.DefaultInstance = new FirebaseAuth();
        Console.SetOut(log);
    }

    protected static GameObject Child(GameObject parent, string name) => Program.Child(parent, name);

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Host.Frame();
    }

    // Frames until the condition holds, at most a thousand.
    protected static bool FramesUntil(Func<bool> condition)
    {
        // The condition is checked once more after the loop, so the result is false only if it
        // still fails after 1000 frames.
        for (int i = 0; i < 1000 && !condition(); i++) Host.Frame();
        return condition();
    }

    // For what a Firebase task's continuation does on another thread.
    protected static bool Until(Func<bool> condition) => SpinWait.SpinUntil(condition, 5000);

    /// <summary>
    /// The touches last exactly one frame and are then cleared, so each call is one input frame.
    /// </summary>
    protected static void Touches(params (TouchPhase phase, float x, float y)[] touches)
    {
        Input.touches = Array.ConvertAll(touches, t => new UnityEngine.Touch { phase = t.phase, position = new Vector2(t.x, t.y) });
        Host.Frame();
        Input.touches = new UnityEngine.Touch[0];
    }

    /// <summary>
    /// Begins and ends a touch at the centre of the default 480 by 800 screen, on two separate
    /// frames.
    /// </summary>
    protected static void Tap()
    {
        Touches((TouchPhase.Began, 240, 400));
        Touches((TouchPhase.Ended, 240, 400));
    }

    // Scene "oyun" as the example builds it, with the first run's speed.
    protected static Touch Oyun(int s, int electron)
    {
        PlayerPrefs.SetFloat("espeed", 1);
        SceneManager.LoadScene("oyun", LoadSceneMode.Single);
        Host.Frame();
        Touch touches = GameObject.Find("Touches").GetComponent<Touch>();
        touches.s = s;
        touches.electron = electron;
        return touches;
    }
}
