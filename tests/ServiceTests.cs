/*
 * Exercises the score test screen, AdsManager, Auth and the background-fitting components. They
 * run against the empty database and auth instances that Sahne's constructor installs, plus the
 * console output it captures. Work done in Firebase continuations lands on another thread, so
 * those checks poll with Until instead of stepping frames.
 */
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Firebase.Auth;
using Firebase.Database;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ServiceTests : Sahne
{
    static InputField Field(string text)
    {
        InputField field = new GameObject(text).AddComponent<InputField>();
        field.text = text;
        return field;
    }

    /// <summary>
    /// With check_id off, both Test calls write the same single entry under scores/5; turning it on
    /// adds an entry under a new key. The log then holds "ali:7" four times: once after each of the
    /// first two calls and twice after the third.
    /// </summary>
    [Fact]
    public void TheScoreTestScreenWritesEntriesAndLogsWhatItReads()
    {
        database screen = new GameObject("database").AddComponent<database>();
        screen.id = Field("ali");
        screen.score = Field("7");
        screen.element = Field("5");
        screen.check_id = new GameObject("new key").AddComponent<Toggle>();
        screen.check_id.isOn = false;
        Host.Frame();
        screen.Test();
        screen.Test();
        DataSnapshot scores = FirebaseDatabase.DefaultInstance.GetReference("scores/5").GetValueAsync().Result;
        Assert.Equal(("ali", 7), ((string)scores.Children.Single().Child("uid").Value, (int)scores.Children.Single().Child("score").Value));
        screen.check_id.isOn = true;
        screen.Test();
        Assert.Equal(2, FirebaseDatabase.DefaultInstance.GetReference("scores/5").GetValueAsync().Result.Children.Count());
        Assert.True(Until(() => Regex.Matches(log.ToString(), "ali:7").Count == 4));
    }

    [Fact]
    public void AdsManagerKeepsOneInstanceAndShowsItsAds()
    {
        // Cleared so an instance left from an earlier test cannot count as the first.
        AdsManager.instance = null;
        AdsManager ads = new GameObject("ads").AddComponent<AdsManager>();
        AdsManager second = new GameObject("ads 2").AddComponent<AdsManager>();
        Assert.False(ads.IsRewardedVideoLoaded());
        ads.ShowRewardedVideo();
        Assert.Contains("Video yüklenemedi", log.ToString());
        int loaded = 0, finished = 0;
        ads.NotifyOnRewardedVideoLoadedObservers += () => loaded++;
        ads.NotifyOnRewardedVideoFinishedObservers += () => finished++;
        // After one frame the second manager is destroyed, the first stays the instance, and a
        // rewarded video has loaded, firing the loaded observer once.
        Host.Frame();
        Assert.True(second == null);
        Assert.Same(ads, AdsManager.instance);
        Assert.True(ads.IsRewardedVideoLoaded());
        Assert.Equal((1, 0), (loaded, finished));

        // Finishing a video notifies once and loads another, so loaded passes 1.
        ads.ShowRewardedVideo();
        Assert.Equal(1, finished);
        Assert.True(loaded > 1 && ads.IsRewardedVideoLoaded());

        // The private interstitial is read by reflection: showing it spends the shown ad and puts
        // a newly loaded one in its place.
        FieldInfo interstitial = typeof(AdsManager).GetField("interstitial", BindingFlags.NonPublic | BindingFlags.Instance);
        InterstitialAd shown = (InterstitialAd)interstitial.GetValue(ads);
        ads.ShowInterstitialVideo();
        Assert.Contains("HandleAdOpened event received", log.ToString());
        Assert.False(shown.IsLoaded());
        Assert.True(((InterstitialAd)interstitial.GetValue(ads)).IsLoaded());
        ads.ShowInterstitialVideo();
        Assert.True(((InterstitialAd)interstitial.GetValue(ads)).IsLoaded());
    }

    [Fact]
    public void AuthSignsInOnceOnlineAndDeletesTheUserOnQuit()
    {
        // Offline, three frames pass with no sign-in; once online, a single frame signs a user in.
        Application.internetReachability = NetworkReachability.NotReachable;
        new GameObject("auth").AddComponent<Auth>();
        Frames(3);
        Assert.Null(FirebaseAuth.DefaultInstance.CurrentUser);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Host.Frame();
        FirebaseUser user = FirebaseAuth.DefaultInstance.CurrentUser;
        Assert.NotNull(user);
        Assert.True(Until(() => log.ToString().Contains("User signed in successfully:  (" + user.UserId + ")")));
        Application.Quit();
        Assert.True(Until(() => log.ToString().Contains("User deleted successfully.") && FirebaseAuth.DefaultInstance.CurrentUser == null));
    }

    [Fact]
    public void TheBackgroundsFitTheScreen()
    {
        // At 48 by 80, the quad's scale of 6 by 10 keeps the same aspect. The scale factor 0.1 is
        // this screen against Sahne's default 480 by 800.
        Screen.width = 48;
        Screen.height = 80;
        GameObject cb2 = new GameObject("cb2");
        cb2.AddComponent<MeshRenderer>();
        new GameObject("gradian").AddComponent<gradian>().cb2 = cb2;
        new GameObject("camera") { tag = "MainCamera" }.AddComponent<Camera>();
        resize_bg quad = new GameObject("quad").AddComponent<resize_bg>();
        GameObject canvas = new GameObject("canvas");
        CanvasScaler scaler = canvas.AddComponent<CanvasScaler>();
        canvas.AddComponent<responsive>();
        Host.Frame();

        // The gradient is opaque white at the origin and fades along the diagonal, symmetric in x
        // and y. At the far corner it is white with alpha at most 0.02.
        Texture2D texture = (Texture2D)cb2.GetComponent<Renderer>().material.mainTexture;
        Assert.Equal(new Color(1, 1, 1, 1), texture.GetPixel(0, 0));
        Assert.True(texture.GetPixel(10, 10).a > texture.GetPixel(20, 20).a);
        Assert.Equal(texture.GetPixel(30, 0), texture.GetPixel(0, 30));
        Assert.Equal((1, 1, 1), (texture.GetPixel(47, 79).r, texture.GetPixel(47, 79).g, texture.GetPixel(47, 79).b));
        Assert.InRange(texture.GetPixel(47, 79).a, 0, 0.02f);
        Assert.Equal(new Vector3(6, 10, 1), quad.transform.localScale);
        Assert.Equal(0.1f, scaler.scaleFactor, 5);
    }
}
