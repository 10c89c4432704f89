/*
 * These tests check the game's scripts on the stub engine. Each test starts the game through the
 * Oyun helper of its base class Sahne, or through a direct scene load, and drives it with taps,
 * drags, pinches and runs of frames. The asserts look at the state the scripts leave in the Touch
 * component, the camera script, the ring and the tagged objects. Collisions and pickups are
 * produced by sending OnTriggerEnter by hand. Kamera and Ring are looked up again on every use, so
 * they follow a scene rebuilt in the middle of a test. Destroyed objects are detected through
 * Object's == operator, which makes them equal null.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameTests : Sahne
{
    static camerac Kamera => Camera.main.GetComponent<camerac>();
    static GameObject Ring => GameObject.FindGameObjectWithTag("aktif");

    [Fact]
    public void TapsPlaceElectronsAndTheLastOnesWholeOrbitBuildsTheElement()
    {
        Touch touches = Oyun(2, 5);
        Tap();
        Assert.Equal(1, touches.sr);
        Assert.Equal("Electrons:4", touches.electbox.GetComponent<Text>().text);
        Assert.Single(GameObject.FindGameObjectsWithTag("Player"));
        Tap();
        // The last electron is caught right after the second tap, while its tag is "son". Keeping
        // the reference lets the test see it retagged "Player" once the element is built.
        GameObject last = GameObject.FindGameObjectWithTag("son");
        Assert.Equal(2, touches.sr);
        Host.Frame();
        Assert.True(touches.Check.activeSelf);
        Assert.False(Ring.GetComponent<BoxCollider>().enabled);
        // A tap while the orbit is being drawn places nothing: sr stays 2.
        Tap();
        Assert.Equal(2, touches.sr);

        // s reaches 3 only after further frames, not at the tap, so the test waits on it before
        // checking that Check, the tag and the collider are back.
        Assert.True(FramesUntil(() => touches.s == 3));
        Host.Frame();
        Assert.False(touches.Check.activeSelf);
        Assert.Equal("Player", last.tag);
        Assert.True(Ring.GetComponent<BoxCollider>().enabled);
        Tap();
        Assert.Equal(3, touches.sr);
        Assert.False(Kamera.ec.enabled);
    }

    [Fact]
    public void TheCameraFitsTheBackgroundTurnsWithADragZoomsWithAPinchAndZoomsOutUntilTheAtomFits()
    {
        Touch touches = Oyun(1, 1);
        Transform pivot = Kamera.transform.parent;
        // 6 by 10 has the 3:5 shape of the 480 by 800 screen; after the pinch it is 3 by 5 at
        // orthographicSize 2.5, so width stays 1.2 and height 2 times the size.
        Assert.Equal(new Vector3(6, 10, 1), Kamera.background.transform.localScale);
        Assert.Equal(new Vector3(20, 60, 0), pivot.localEulerAngles);

        // A one-finger drag of 120 px to the right turns the pivot's y from 60 to 90 degrees,
        // while x stays at 20.
        Touches((TouchPhase.Began, 240, 400));
        Touches((TouchPhase.Moved, 360, 400));
        Assert.Equal(90, pivot.localEulerAngles.y, 2);
        Assert.Equal(20, pivot.localEulerAngles.x, 2);

        // Two fingers start 100 px apart and spread to 200 px apart; orthographicSize ends at 2.5.
        Touches((TouchPhase.Stationary, 200, 400), (TouchPhase.Began, 300, 400));
        Touches((TouchPhase.Stationary, 200, 400), (TouchPhase.Moved, 400, 400));
        Assert.Equal(2.5f, Kamera.GetComponent<Camera>().orthographicSize, 3);
        Assert.Equal(new Vector3(3, 5, 1), Kamera.background.transform.localScale);

        touches.rds = 5;
        Kamera.anim = true;
        Frames(3);
        Assert.Equal(2.5f + 4 * Time.deltaTime, Kamera.GetComponent<Camera>().orthographicSize, 3);
        // With rds raised to 5, the zoom-out stops on its own by clearing anim, leaving the
        // background between 10.5 and 13 wide, up from 3.
        Assert.True(FramesUntil(() => !Kamera.anim));
        float width = Kamera.background.transform.localScale.x;
        Assert.InRange(width, 10.5f, 13);
    }

    [Fact]
    public void PauseResumeAndCancelad()
    {
        Oyun(1, 1);
        // The button gets a parent because Cancelad is expected to deactivate that parent, the ad
        // panel.
        butonlar button = Child(new GameObject("ad panel"), "button").AddComponent<butonlar>();
        Animator animator = Kamera.GetComponent<Animator>();
        button.Pause();
        Assert.True(Kamera.pause && Kamera.pc.enabled && animator.GetBool("pause"));
        Assert.False(Kamera.gc.enabled);
        button.Resume();
        Assert.False(Kamera.pause || Kamera.pc.enabled || animator.GetBool("pause"));
        Assert.True(Kamera.gc.enabled);
        button.Pause();
        button.Cancelad();
        Assert.False(Kamera.pause || animator.GetBool("pause") || button.transform.parent.gameObject.activeSelf);
    }

    [Fact]
    public void TheMusicPlaysWhenSoundIsOn()
    {
        SceneManager.LoadScene("oyun", LoadSceneMode.Single);
        Host.Frame();
        Assert.False(Kamera.transform.parent.GetChild(2).gameObject.activeSelf);
        // This listener runs after the scene's objects are made and switches the music off before
        // any Start, so the last assert shows the game's scripts turning it on with sound at 1.
        SceneManager.sceneLoaded += (scene, mode) => Kamera.transform.parent.GetChild(2).gameObject.SetActive(false);
        PlayerPrefs.SetInt("sound", 1);
        SceneManager.LoadScene("oyun", LoadSceneMode.Single);
        Host.Frame();
        Assert.True(Kamera.transform.parent.GetChild(2).gameObject.activeSelf);
    }

    [Fact]
    public void TwoElectronsThatTouchBothFlyOffAndAreDestroyedPastTheCamera()
    {
        Touch touches = Oyun(3, 5);
        Tap();
        Tap();
        Host.Frame();
        GameObject[] electrons = GameObject.FindGameObjectsWithTag("Player");
        // Each electron gets OnTriggerEnter with the other's collider, in both directions, as a
        // pair of overlapping triggers would.
        electrons[0].SendMessage("OnTriggerEnter", electrons[1].GetComponent<Collider>());
        electrons[1].SendMessage("OnTriggerEnter", electrons[0].GetComponent<Collider>());
        Assert.Equal(0, touches.sr);
        Assert.True(touches.crash.isPlaying);
        Host.Frame();
        // One frame later the first electron is more than 2 units from the origin, so it has
        // started flying off.
        Assert.True(Vector3.Distance(electrons[0].transform.position, Vector3.zero) > 2);
        // e == null becomes true once Host.Frame has destroyed that electron.
        Assert.True(FramesUntil(() => electrons.All(e => e == null)));
    }

    [Fact]
    public void AnElectronTakesCoinsAndElectronPacks()
    {
        Touch touches = Oyun(3, 5);
        Tap();
        Host.Frame();
        GameObject electron = GameObject.FindGameObjectWithTag("Player");
        GameObject coin = Child(new GameObject("coin pivot"), "coin");
        coin.tag = "coin";
        GameObject pack = Child(new GameObject("pack pivot"), "pack");
        pack.tag = "ep";
        pack.AddComponent<move>().enumber = 3;
        electron.SendMessage("OnTriggerEnter", coin.AddComponent<BoxCollider>());
        electron.SendMessage("OnTriggerEnter", pack.AddComponent<BoxCollider>());
        Assert.Equal(1, PlayerPrefs.GetInt("coin"));
        Assert.Equal(7, touches.electron);
        Assert.Equal("Electrons:7", touches.electbox.GetComponent<Text>().text);
        Assert.False(coin.activeSelf || pack.activeSelf);
    }

    [Fact]
    public void TheLastElectronInHandEndsTheGameUnlessAPackWasTaken()
    {
        Touch touches = Oyun(3, 1);
        Tap();
        // Setting the count in hand to 2 after the tap plays the part of a taken pack: a hundred
        // frames then pass with no pause and no end canvas.
        touches.electron = 2;
        Frames(100);
        Assert.False(Kamera.pause || Kamera.ec.enabled);
        Assert.True(Ring.GetComponent<BoxCollider>().enabled);

        // A fresh game for the second half; here nothing is added to the hand, so the end canvas
        // must come up.
        touches = Oyun(3, 1);
        Tap();
        Assert.True(FramesUntil(() => Kamera.ec.enabled));
        Assert.True(Kamera.pause);
        Assert.False(Kamera.gc.enabled);
    }

    [Fact]
    public void NoElectronIsPlacedWhilePausedWithNoneInHandOrByADrag()
    {
        // Four attempts place nothing: a tap with none in hand, a tap with 2 in hand but paused,
        // and a drag from 240 to 300 px. Only the last plain tap sets sr to 1.
        Touch touches = Oyun(3, 0);
        Tap();
        touches.electron = 2;
        Kamera.pause = true;
        Tap();
        Kamera.pause = false;
        Touches((TouchPhase.Began, 240, 400));
        Touches((TouchPhase.Moved, 300, 400));
        Touches((TouchPhase.Ended, 300, 400));
        Assert.Equal(0, touches.sr);
        Assert.Equal(2, touches.electron);
        Tap();
        Assert.Equal(1, touches.sr);
    }

    [Fact]
    public void AtombarSlidesItsBarByTrxInStepsOf15()
    {
        atombar bar = new GameObject("atombar").AddComponent<atombar>();
        GameObject cells = Child(bar.gameObject, "cells");
        // The bar's child moves left by trx in all and then ani turns off: 45 ends at x = -45,
        // passing -30 after the first frame.
        bar.trx = 45;
        bar.ani = true;
        Host.Frame();
        Assert.Equal(-30, cells.transform.localPosition.x);
        Frames(5);
        Assert.Equal(-45, cells.transform.localPosition.x);
        Assert.False(bar.ani);
    }
}
