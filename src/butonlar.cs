/*
 * Handles the UI buttons of the menus, the shop and the pause screen, keeping player data in
 * PlayerPrefs. Start sets the database URL and root reference only when the device reports a
 * network connection, and Isimsec later uses that reference to create a score key. Setraw and
 * Set_properties share the dash-joined "purchased" string and the "material_id" and "coin" values.
 * Setraw stores the clicked item as selected_item on buy_button, which Set_properties then reads,
 * so Setraw has to run first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Firebase.Database;
using Firebase.Unity.Editor;
using AOT;
/// <summary>
/// Declares an attribute whose constructor takes a type and discards it, so the attribute holds no
/// data.
/// </summary>
public sealed class MonoPInvokeCallbackAttribute : System.Attribute
{
    public MonoPInvokeCallbackAttribute(System.Type type) { }
}
public class butonlar : MonoBehaviour
{
    private DatabaseReference reference;

    void Start()
    {
        // While offline, reference stays null, and Isimsec checks for that before pushing a key.
        if (Checknet())
        {
            FirebaseEditorExtensions.SetEditorDatabaseUrl(Firebase.FirebaseApp.DefaultInstance, "https://game-db.example/");
            reference = FirebaseDatabase.DefaultInstance.RootReference;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void Premium()
    {
        // Stores the premium flag and hides the parent panel, which is assumed to be the dialog
        // holding this button.
        PlayerPrefs.SetInt("premium", 1);
        transform.parent.gameObject.SetActive(false);
    }
    public void Oyun()
    {
        SceneManager.LoadScene("oyun", LoadSceneMode.Single);
    }
    public void Tablo()
    {
        SceneManager.LoadScene("periyodik", LoadSceneMode.Single);
    }
    public void Menu()
    {
        SceneManager.LoadScene("anamenu", LoadSceneMode.Single);
    }
    public void Scoretable()
    {
        SceneManager.LoadScene("scoretable", LoadSceneMode.Single);
    }
    public void Market()
    {
        SceneManager.LoadScene("market", LoadSceneMode.Single);
    }
    public void Pause()
    {
        // Swaps which camerac component is enabled, gc for play and pc for pause, and drives the
        // camera Animator's "pause" bool; Resume applies the exact reverse.
        Camera.main.GetComponent<camerac>().gc.enabled = false;
        Camera.main.GetComponent<camerac>().pc.enabled = true;
        Camera.main.GetComponent<camerac>().pause = true;
        Camera.main.GetComponent<Animator>().SetBool("pause", true);
        Camera.main.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);

    }
    public void Resume()
    {
        Camera.main.GetComponent<camerac>().gc.enabled = true;
        Camera.main.GetComponent<camerac>().pc.enabled = false;
        Camera.main.GetComponent<camerac>().pause = false;
        Camera.main.GetComponent<Animator>().SetBool("pause", false);

    }
    /// <summary>
    /// Closes the parent panel and clears the pause flags without re-enabling gc or disabling pc,
    /// unlike Resume.
    /// </summary>
    public void Cancelad()
    {
        transform.parent.gameObject.SetActive(false);
        Camera.main.GetComponent<Animator>().SetBool("pause", false);
        Camera.main.GetComponent<camerac>().pause = false;
    }
    public void ShowPurchase()
    {
        // Expects a sibling named "Purchase" under the same parent, shows it and starts its
        // "devam" animation.
        transform.parent.transform.Find("Purchase").gameObject.SetActive(true);
        transform.parent.transform.Find("Purchase").transform.GetComponent<Animator>().SetBool("devam", true);
    }
    public void CancelPurchase()
    {
        // Hides the parent and resets its "devam" bool so it can animate again when ShowPurchase
        // is next called.
        transform.parent.gameObject.SetActive(false);
        transform.parent.transform.GetComponent<Animator>().SetBool("devam", false);
    }
    public void Isimsec()
    {
        // A name passes only with no space and at most 10 characters, so an empty name is
        // accepted; on failure the error object is shown and nothing gets saved.
        if (!transform.parent.GetComponent<InputField>().text.Contains(" ") && transform.parent.GetComponent<InputField>().text.Length <= 10)
        {
            transform.parent.transform.Find("error").gameObject.SetActive(false);
            PlayerPrefs.SetString("pName", transform.parent.GetComponent<InputField>().text.ToString());
        }
        else
        {
            transform.parent.transform.Find("error").gameObject.SetActive(true);
            return;
        }
        // A key is made only once: when none is stored and the database is reachable, a new child
        // is pushed under "scores" and its generated key is saved; while offline the key stays
        // empty and this is tried again on a later call.
        if (PlayerPrefs.GetString("key") == "")
        {
            if (Checknet() && reference != null)
            {
                PlayerPrefs.SetString("key", reference.Child("scores").Push().Key);

            }
        }
        
        // Sets first-run defaults with sound on and a speed of 1, then opens the tutorial.
        PlayerPrefs.SetInt("firsttime", 1);
        PlayerPrefs.SetInt("sound", 1);
        PlayerPrefs.SetFloat("espeed", 1);

        SceneManager.LoadScene("Tutorial", LoadSceneMode.Single);
    }
    public void Mute()
    {
        // Toggles between 0 and 1 and shows child 0 only while muted; any other stored value
        // matches neither branch and changes nothing.
        if (PlayerPrefs.GetInt("sound") == 0)
        {
            PlayerPrefs.SetInt("sound", 1);
            transform.GetChild(0).gameObject.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("sound") == 1)
        {
            PlayerPrefs.SetInt("sound", 0);
            transform.GetChild(0).gameObject.SetActive(true);
        }
    }
    public void Setraw()
    {

        // Copies this item's picture to the top image and marks this object as the shop's selected
        // item for Set_properties.
        GameObject.Find("Top_image").GetComponent<RawImage>().texture = gameObject.transform.GetChild(0).GetComponent<RawImage>().texture;
        GameObject.Find("buy_button").GetComponent<item_properties>().selected_item = gameObject;
        if (Application.systemLanguage == SystemLanguage.Turkish)
        {
            GameObject.Find("Panel").transform.GetChild(0).transform.GetComponent<Text>().text = "Hız x" + gameObject.GetComponent<item_properties>().speed;
        }
        else
        {
            GameObject.Find("Panel").transform.GetChild(0).transform.GetComponent<Text>().text = "Speed x" + gameObject.GetComponent<item_properties>().speed;
        }
        // Owned items are kept by name in a dash-joined string that begins with a dash, e.g.
        // "-gold-silver" splits into "", "gold" and "silver".
        string[] matlist = PlayerPrefs.GetString("purchased").Split(char.Parse("-"));
        bool purchased = false;

        foreach (string mat in matlist)
        {
            if (mat == GameObject.Find("buy_button").GetComponent<item_properties>().selected_item.name)
            {
                purchased = true;
                break;
            }
        }

        if (purchased == true)
        {
            if (Application.systemLanguage == SystemLanguage.Turkish)
            {
                GameObject.Find("buy_button").transform.Find("Text").GetComponent<Text>().text = "Seç";
            }
            else
            {
                GameObject.Find("buy_button").transform.Find("Text").GetComponent<Text>().text = "Select";

            }
        }
        else if (Application.systemLanguage == SystemLanguage.Turkish)
        {
            GameObject.Find("buy_button").transform.Find("Text").GetComponent<Text>().text = "Satın al";
        }
        else
            GameObject.Find("buy_button").transform.Find("Text").GetComponent<Text>().text = "Buy";
       
        // Resets the button to its plain colours before the check below, which may turn it green
        // if this is the active item.
        GameObject.Find("buy_button").transform.GetComponent<Image>().color = Color.white;

        GameObject.Find("buy_button").transform.Find("Text").GetComponent<Text>().color = new Color32(50, 50, 50, 223);

        // Checking this last means an owned item that is already equipped reads "Selected" and not
        // "Select".
        if (PlayerPrefs.GetInt("material_id") == transform.GetComponent<item_properties>().item_id)
        {
            if (Application.systemLanguage == SystemLanguage.Turkish)
            {
                GameObject.Find("buy_button").transform.Find("Text").GetComponent<Text>().text = "Seçildi";
            }
            else
            {
                GameObject.Find("buy_button").transform.Find("Text").GetComponent<Text>().text = "Selected";
            }
            GameObject.Find("buy_button").transform.GetComponent<Image>().color = new Color32(108, 255, 93, 255);
            GameObject.Find("buy_button").transform.Find("Text").GetComponent<Text>().color = Color.white;
        }

    }
    public void Set_properties()
    {
        string[] matlist = PlayerPrefs.GetString("purchased").Split(char.Parse("-"));
        // Here purchased means "not owned yet": it starts true and becomes false once the name is
        // found in the list.
        bool purchased = true;

        foreach (string mat in matlist)
        {
            if (mat == transform.GetComponent<item_properties>().selected_item.name)
            {
                purchased = false;
                break;
            }
        }
        // Owned items can be equipped whatever the coin count; new ones need coin of at least the
        // cost.
        if (PlayerPrefs.GetInt("coin") >= transform.GetComponent<item_properties>().selected_item.GetComponent<item_properties>().cost || purchased == false)
        {
            PlayerPrefs.SetFloat("espeed", transform.GetComponent<item_properties>().selected_item.GetComponent<item_properties>().speed);
            PlayerPrefs.SetInt("material_id", transform.GetComponent<item_properties>().selected_item.GetComponent<item_properties>().item_id);

            if (purchased == true)
            {
                // A first purchase appends the name and takes off the cost, e.g. 100 coins and a
                // cost of 60 leave 40.
                PlayerPrefs.SetString("purchased", PlayerPrefs.GetString("purchased") + "-" + transform.GetComponent<item_properties>().selected_item.name);
                PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin") - transform.GetComponent<item_properties>().selected_item.GetComponent<item_properties>().cost);
                if (Application.systemLanguage == SystemLanguage.Turkish)
                {
                    GameObject.Find("coin_text").GetComponent<Text>().text = "Altın:" + PlayerPrefs.GetInt("coin");
                }
                else
                {
                    GameObject.Find("coin_text").GetComponent<Text>().text = "Coin:" + PlayerPrefs.GetInt("coin");
                }
            }

            // Whether the item was just bought or already owned, it becomes the active one and the
            // button turns green.
            if (Application.systemLanguage == SystemLanguage.Turkish)
            {
                GameObject.Find("buy_button").transform.Find("Text").GetComponent<Text>().text = "Seçildi";
            }
            else
            {
                GameObject.Find("buy_button").transform.Find("Text").GetComponent<Text>().text = "Selected";
            }
            GameObject.Find("buy_button").transform.Find("Text").GetComponent<Text>().color = Color.white;
            GameObject.Find("buy_button").transform.GetComponent<Image>().color = new Color32(108, 255, 93, 255);
        }

    }


    /// <summary>
    /// Reports false only when Unity marks the network as not reachable.
    /// </summary>
    bool Checknet()
    {
        bool isconnected = true;
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            isconnected = false;
        }
        return isconnected;
    }
}
