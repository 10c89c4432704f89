/*
 * Shows the saved "coin" count in the object named coin_text on Start, with a Turkish label on
 * Turkish systems and an English one otherwise; the other fields are only set in the inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class item_properties : MonoBehaviour
{
    public GameObject selected_item;
    public int item_id;//item belirliyor.
    public float speed;
    public int cost;
    private void Start()
    {
        
        if(Application.systemLanguage== SystemLanguage.Turkish)
        {
            // PlayerPrefs.GetInt returns 0 when "coin" has never been saved.
            GameObject.Find("coin_text").GetComponent<Text>().text = "Altın:" + PlayerPrefs.GetInt("coin");
        }
        else
        {
            GameObject.Find("coin_text").GetComponent<Text>().text = "Coin:" + PlayerPrefs.GetInt("coin");
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
