/*
 * Checks the butonlar menu calls and the Tutorial steps inside the fresh "test" scene that Sahne's
 * constructor loads. Each test reads back the active scene, PlayerPrefs and object states
 * afterwards. Helpers build the small object trees each call looks up, such as a parent holding an
 * InputField and an "error" child, or market items with item_properties and an image child. A
 * requested scene load shows only after Host.Frame, so the tests step a frame between a call and
 * their scene check.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Sahne
{
    static string Active => SceneManager.GetActiveScene().name;

    [Fact]
    public void MenuButtonsLoadTheirScenes()
    {
        // Each pair couples a butonlar method with the scene name it should make active.
        var buttons = new (Action<butonlar> click, string scene)[]
        {
            (b => b.Oyun(), "oyun"), (b => b.Tablo(), "periyodik"), (b => b.Menu(), "anamenu"),
            (b => b.Scoretable(), "scoretable"), (b => b.Market(), "market"),
        };
        foreach (var button in buttons)
        {
            butonlar b = new GameObject("button").AddComponent<butonlar>();
            button.click(b);
            Host.Frame();
            Assert.Equal(button.scene, Active);
            // The single-mode load destroys the button object, and Unity's overloaded == reports a
            // destroyed object as null.
            Assert.True(b == null);
        }
    }

    /// <summary>
    /// Builds the tree Isimsec expects: a "name" parent holding the InputField text, a hidden
    /// "error" child and an "ok" child carrying the returned button.
    /// </summary>
    static butonlar NameField(string name)
    {
        GameObject field = new GameObject("name");
        field.AddComponent<InputField>().text = name;
        Child(field, "error").SetActive(false);
        butonlar button = Child(field, "ok").AddComponent<butonlar>();
        Host.Frame();
        return button;
    }

    [Fact]
    public void IsimsecSavesAValidNameAndAKeyWhenOnline()
    {
        // Offline, Isimsec still moves to "Tutorial" but stores no key; PlayerPrefs start empty,
        // so "" means nothing was written.
        Application.internetReachability = NetworkReachability.NotReachable;
        NameField("Ayse").Isimsec();
        Assert.Equal("", PlayerPrefs.GetString("key"));
        Host.Frame();
        Assert.Equal("Tutorial", Active);

        // Online, the name and a 20-character key are saved, with firsttime, sound and espeed each
        // set to 1.
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        NameField("Mehmet").Isimsec();
        Assert.Equal("Mehmet", PlayerPrefs.GetString("pName"));
        Assert.Equal(20, PlayerPrefs.GetString("key").Length);
        Assert.Equal(1, PlayerPrefs.GetInt("firsttime"));
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
        Assert.Equal(1, PlayerPrefs.GetFloat("espeed"));
        Host.Frame();
        Assert.Equal("Tutorial", Active);
    }

    /// <summary>
    /// "Ali Veli" fails on its space, and "Abdurrahman" fails on its eleven letters, one past ten.
    /// Either way the error child turns on, nothing is stored and the scene stays "test".
    /// </summary>
    [Fact]
    public void IsimsecShowsTheErrorForASpaceOrMoreThanTenCharacters()
    {
        foreach (string name in new[] { "Ali Veli", "Abdurrahman" })
        {
            butonlar button = NameField(name);
            button.Isimsec();
            Assert.True(button.transform.parent.Find("error").gameObject.activeSelf);
            Assert.Equal("", PlayerPrefs.GetString("pName"));
            Assert.Equal(0, PlayerPrefs.GetInt("firsttime"));
            Assert.Equal("test", Active);
        }
    }

    /// <summary>
    /// Each Mute call flips sound between 1 and 0, and the "icon" child is active exactly while
    /// sound is 0.
    /// </summary>
    [Fact]
    public void MuteFlipsTheSoundAndItsIcon()
    {
        PlayerPrefs.SetInt("sound", 1);
        butonlar mute = new GameObject("mute").AddComponent<butonlar>();
        GameObject icon = Child(mute.gameObject, "icon");
        mute.Mute();
        Assert.Equal(0, PlayerPrefs.GetInt("sound"));
        Assert.True(icon.activeSelf);
        mute.Mute();
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
        Assert.False(icon.activeSelf);
    }

    /// <summary>
    /// ShowPurchase finds the "Purchase" sibling under the shared parent, activates it and sets
    /// devam. CancelPurchase, called from inside the dialog, reverses both.
    /// </summary>
    [Fact]
    public void ThePremiumDialogOpensClosesAndSavesPremium()
    {
        GameObject menu = new GameObject("menu");
        butonlar show = Child(menu, "premium").AddComponent<butonlar>();
        GameObject purchase = Child(menu, "Purchase");
        Animator animator = purchase.AddComponent<Animator>();
        purchase.SetActive(false);
        show.ShowPurchase();
        Assert.True(purchase.activeSelf && animator.GetBool("devam"));
        Child(purchase, "cancel").AddComponent<butonlar>().CancelPurchase();
        Assert.False(purchase.activeSelf || animator.GetBool("devam"));
        purchase.SetActive(true);
        Child(purchase, "buy").AddComponent<butonlar>().Premium();
        Assert.Equal(1, PlayerPrefs.GetInt("premium"));
        Assert.False(purchase.activeSelf);
    }

    /// <summary>
    /// The image is the item's first child, which the market test reads back with GetChild(0).
    /// </summary>
    static butonlar Item(string name, int id, float speed, int cost)
    {
        GameObject item = new GameObject(name);
        item_properties properties = item.AddComponent<item_properties>();
        properties.item_id = id;
        properties.speed = speed;
        properties.cost = cost;
        Child(item, "image").AddComponent<RawImage>().texture = new Texture2D(1, 1);
        return item.AddComponent<butonlar>();
    }

    /// <summary>
    /// Setraw shows an item in the top image, speed text and buy label. Set_properties on the buy
    /// button then acts on the item last shown.
    /// </summary>
    [Fact]
    public void TheMarketShowsSellsAndSelectsElectronSpeeds()
    {
        // Start: 7 coins, blue already owned in the dash-separated purchased list, and blue's id 2
        // selected.
        PlayerPrefs.SetInt("coin", 7);
        PlayerPrefs.SetString("purchased", "-blue");
        PlayerPrefs.SetInt("material_id", 2);
        Text coins = new GameObject("coin_text").AddComponent<Text>();
        RawImage top = new GameObject("Top_image").AddComponent<RawImage>();
        Text speed = Child(new GameObject("Panel"), "speed").AddComponent<Text>();
        GameObject buy = new GameObject("buy_button");
        buy.AddComponent<item_properties>();
        buy.AddComponent<Image>();
        Text label = Child(buy, "Text").AddComponent<Text>();
        butonlar buyButton = buy.AddComponent<butonlar>();
        butonlar red = Item("red", 1, 2, 5), blue = Item("blue", 2, 1.5f, 3), gold = Item("gold", 3, 4, 100);
        Host.Frame();
        Assert.Equal("Coin:7", coins.text);

        red.Setraw();
        Assert.Same(red.transform.GetChild(0).GetComponent<RawImage>().texture, top.texture);
        Assert.Equal("Speed x2", speed.text);
        Assert.Equal("Buy", label.text);
        // Red costs 5, so buying takes coins from 7 to 2 and appends "-red". It also selects red:
        // espeed 2, material_id 1, a "Selected" label and a green button.
        buyButton.Set_properties();
        Assert.Equal(2, PlayerPrefs.GetInt("coin"));
        Assert.Equal("-blue-red", PlayerPrefs.GetString("purchased"));
        Assert.Equal(2, PlayerPrefs.GetFloat("espeed"));
        Assert.Equal(1, PlayerPrefs.GetInt("material_id"));
        Assert.Equal("Coin:2", coins.text);
        Assert.Equal(("Selected", (Color)new Color32(108, 255, 93, 255)), (label.text, buy.GetComponent<Image>().color));

        // An owned item reads "Select" and costs nothing to choose. Coins stay 2 while material_id
        // and espeed switch to blue's 2 and 1.5.
        blue.Setraw();
        Assert.Equal("Select", label.text);
        buyButton.Set_properties();
        Assert.Equal((2, 2, 1.5f), (PlayerPrefs.GetInt("coin"), PlayerPrefs.GetInt("material_id"), PlayerPrefs.GetFloat("espeed")));
        blue.Setraw();
        Assert.Equal("Selected", label.text);

        // Gold costs 100 against 2 coins, so nothing changes and the label stays "Buy".
        gold.Setraw();
        buyButton.Set_properties();
        Assert.Equal("Buy", label.text);
        Assert.Equal((2, 2, "-blue-red"), (PlayerPrefs.GetInt("coin"), PlayerPrefs.GetInt("material_id"), PlayerPrefs.GetString("purchased")));

        Application.systemLanguage = SystemLanguage.Turkish;
        gold.Setraw();
        Assert.Equal(("Hız x4", "Satın al"), (speed.text, label.text));
    }

    [Fact]
    public void TheTutorialWalksItsStepsOverThePausedGame()
    {
        GameObject steps = null;
        Tutorial tutorial = null;
        // Runs on every "Tutorial" load, building six steps with only step 0 active. The second
        // load below therefore rebuilds them and replaces tutorial, and Sahne's constructor drops
        // this handler before the next test.
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.name != "Tutorial") return;
            steps = new GameObject("steps");
            for (int i = 0; i < 6; i++) Child(steps, "step " + i).SetActive(i == 0);
            tutorial = steps.AddComponent<Tutorial>();
        };
        SceneManager.LoadScene("Tutorial", LoadSceneMode.Single);
        Frames(2);
        Assert.Equal("oyun", Active);
        camerac kamera = Camera.main.GetComponent<camerac>();
        Assert.True(kamera.pause);
        // Devam hides step n-1 and shows step n; the game runs during steps 1, 4 and 5 and is
        // paused during 2 and 3.
        for (int n = 1; n < 6; n++)
        {
            tutorial.Devam();
            Assert.False(steps.transform.GetChild(n - 1).gameObject.activeSelf);
            Assert.True(steps.transform.GetChild(n).gameObject.activeSelf);
            Assert.Equal(n != 1 && n != 4 && n != 5, kamera.pause);
        }
        tutorial.Devam();
        Host.Frame();
        Assert.Equal("anamenu", Active);

        SceneManager.LoadScene("Tutorial", LoadSceneMode.Single);
        Host.Frame();
        tutorial.Skip();
        Host.Frame();
        Assert.Equal("anamenu", Active);
    }
}
