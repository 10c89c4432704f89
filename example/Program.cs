// The host's part: creates the objects of scene "oyun" that the game's scripts look up, as the scene holds
// them, then runs frames on the stand-in engine with taps and prints what the game shows.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Main goes through the example in order: it loads scene "oyun", then sends the game regular taps,
/// prints each change in what the game shows and reports whether the end canvas came up.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // With "sound" at 1 the game switches the music object on, as the music test in GameTests
        // checks.
        PlayerPrefs.SetInt("sound", 1);
        PlayerPrefs.SetFloat("espeed", 1);
        // This is assigned rather than added, so Oyun is the only listener. LoadScene only queues
        // the load, and the Host.Frame below carries it out: Oyun builds the objects, AddComponent
        // wakes each behaviour on a live object at once, and the same frame then runs Start and
        // Update.
        SceneManager.sceneLoaded = Oyun;
        SceneManager.LoadScene("oyun", LoadSceneMode.Single);
        Host.Frame();
        // Touch is the game's component here, which is why Tap has to write UnityEngine.Touch in
        // full for the engine's touch struct.
        Touch touches = GameObject.Find("Touches").GetComponent<Touch>();
        camerac kamera = Camera.main.GetComponent<camerac>();
        // At 0.05 s a frame, the 1000-frame cap is 50 s of game time; the first frame above ran
        // with the stub's default of 0.02 s.
        Time.deltaTime = 0.05f;
        string seen = "";
        // The loop stops as soon as the end canvas is enabled, which is how the game shows it is
        // over.
        for (int frame = 0; frame < 1000 && !kamera.ec.enabled; frame++)
        {
            // A tap every 100 frames: a touch begins on frames 1, 101, 201 and so on and ends on
            // the next frame, with no touches in between.
            Input.touches = frame % 100 == 1 ? Tap(TouchPhase.Began) : frame % 100 == 2 ? Tap(TouchPhase.Ended) : new UnityEngine.Touch[0];
            if (frame % 100 == 1) Console.WriteLine("frame " + frame + ": tap");
            Host.Frame();
            // The line is rebuilt every frame but printed only when it differs from the last one,
            // so frames in which nothing changes stay silent.
            string shown = touches.electbox.GetComponent<Text>().text + ", " + touches.sr + " on orbit, the element needs " + touches.s
                + (touches.Check.activeSelf ? ", drawing the orbit" : "");
            if (shown != seen) Console.WriteLine("frame " + frame + ": " + shown);
            seen = shown;
        }
        Console.WriteLine(kamera.ec.enabled ? "The end canvas is shown: the game is over." : "The game goes on.");
    }

    /// <summary>
    /// One finger at (240, 400), the centre of the stub's 480 by 800 screen.
    /// </summary>
    static UnityEngine.Touch[] Tap(TouchPhase phase) => new[] { new UnityEngine.Touch { phase = phase, position = new Vector2(240, 400) } };

    /// <summary>
    /// This parents through the setter, which keeps the world position, so the new child stays at
    /// the world origin. That is local zero only while the parent is at the origin and unrotated,
    /// as each parent built here is.
    /// </summary>
    public static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    // Scene "oyun": the camera under its pivot (child 2 the music), the canvases, "Touches", the active ring
    // and the electron prefab (pivot, holder, electron), kept under an inactive object as an asset is.
    public static void Oyun(Scene scene, LoadSceneMode mode)
    {
        // sceneLoaded is raised for every load, so this handler leaves any other scene empty.
        if (scene.name != "oyun") return;
        GameObject pivot = new GameObject("pivot");
        // Child order under the pivot matters: camera 0, light 1, music 2; the tests reach the
        // music as GetChild(2).
        GameObject cam = Child(pivot, "Main Camera");
        cam.tag = "MainCamera";
        cam.transform.localPosition = new Vector3(0, 0, -10);
        cam.AddComponent<Camera>();
        cam.AddComponent<Animator>();
        Child(pivot, "light");
        Child(pivot, "music").AddComponent<AudioSource>();
        camerac kamera = cam.AddComponent<camerac>();
        kamera.background = new GameObject("background");
        kamera.background.AddComponent<MeshRenderer>();
        kamera.gc = new GameObject("gc").AddComponent<Canvas>();
        kamera.pc = new GameObject("pc").AddComponent<Canvas>();
        kamera.ec = new GameObject("ec").AddComponent<Canvas>();
        // Only gc starts enabled; Main's loop watches ec to learn that the game has ended.
        kamera.pc.enabled = kamera.ec.enabled = false;

        GameObject ring = new GameObject("ring") { tag = "aktif" };
        ring.AddComponent<BoxCollider>();
        ring.AddComponent<Animator>();
        GameObject assets = new GameObject("assets");
        // The object is deactivated before anything is added under it, so the electron prefab is
        // never live. AddComponent does not wake its move, Host.Frame never starts or updates it,
        // and Find and the tag searches skip its Player tag.
        assets.SetActive(false);
        GameObject electron = Child(Child(Child(assets, "electron pivot"), "holder"), "electron");
        electron.tag = "Player";
        electron.AddComponent<BoxCollider>();
        electron.AddComponent<move>().blackmat = new Material();

        Touch touches = new GameObject("Touches").AddComponent<Touch>();
        touches.s = 1;
        touches.electron = 2;
        touches.rds = 2;
        touches.cam = cam;
        // This is the electron's grandparent, "electron pivot", so a clone copies the whole chain
        // of pivot, holder and electron.
        touches.prefab = electron.transform.parent.parent.gameObject;
        touches.Check = new GameObject("Check");
        touches.Check.SetActive(false);
        touches.electbox = new GameObject("electbox");
        // The text starts as "Electrons:2", in step with electron = 2 above.
        touches.electbox.AddComponent<Text>().text = "Electrons:2";
        touches.crash = new GameObject("crash").AddComponent<AudioSource>();
    }
}
