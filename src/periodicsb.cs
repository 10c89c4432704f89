/*
 * Handles the numbered buttons of a periodic table panel. Names 1–118 are elements; higher numbers
 * are extra entries that take their content, board and etext references from the first button
 * under the sibling "tablo". A click opens the content panel, starts its "devam" animation and
 * gives scoreboard the number and ptablo's snapshot2. Exit clears the board and closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using Firebase.Unity.Editor;
using Firebase.Database;

public class periodicsb : MonoBehaviour
{
    public GameObject content, board,etext;

    void Start()
    {
        // The object name must parse as an integer, or Start throws.
        if (int.Parse(gameObject.name) > 118)
        {
            GameObject h = transform.parent.transform.parent.Find("tablo").transform.GetChild(0).gameObject;
            content = h.GetComponent<periodicsb>().content;
            board = h.GetComponent<periodicsb>().board;
            etext = h.GetComponent<periodicsb>().etext;
        }
        gameObject.GetComponent<Button>().onClick.AddListener(() => { Trigger(gameObject.name); });

    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void Trigger(string h)
    {
        // A click does nothing until ptablo has a non-null snapshot2.
        if (int.Parse(h) <= 118 && transform.parent.GetComponent<ptablo>().snapshot2 != null)
        {
            content.SetActive(true);
            content.transform.GetChild(0).transform.GetComponent<Animator>().SetBool("devam", true);
            board.GetComponent<scoreboard>().devam = true;
            board.GetComponent<scoreboard>().h = h;
            board.GetComponent<scoreboard>().dsnapshot = transform.parent.GetComponent<ptablo>().snapshot2;
            // Names are indexed from zero, so button "6" reads elementnames[5].
            etext.GetComponent<Text>().text = board.GetComponent<scoreboard>().elementnames[int.Parse(h) - 1];
        }
        else if (int.Parse(h) > 118 && transform.parent.transform.parent.Find("tablo").GetComponent<ptablo>().snapshot2!=null&& transform.parent.transform.parent.Find("tablo").GetComponent<ptablo>().snapshot != null)
        {
            content.SetActive(true);
            content.transform.GetChild(0).transform.GetComponent<Animator>().SetBool("devam", true);
            board.GetComponent<scoreboard>().devam = true;
            board.GetComponent<scoreboard>().h = h;
            board.GetComponent<scoreboard>().dsnapshot = transform.parent.transform.parent.Find("tablo").GetComponent<ptablo>().snapshot2;
            // The info text must contain a '-': the first part becomes the title and the second
            // part follows "by ".
            string[] et = transform.Find("info").GetComponent<Text>().text.Split('-');
            etext.GetComponent<Text>().text = et[0];
            etext.transform.GetChild(0).GetComponent<Text>().text = "by "+et[1];
        }
        
    }

    public void Exit()
    {
        // Destroy takes effect at the end of the frame, so childCount stays the same while looping
        // by index.
        for (int i = 0; i < board.transform.childCount; i++)
        {
            Destroy(board.transform.GetChild(i).gameObject);
        }
        content.transform.GetChild(0).transform.GetComponent<Animator>().SetBool("devam", false);
        content.SetActive(false);
        board.GetComponent<scoreboard>().devam = false;
        etext.transform.GetChild(0).GetComponent<Text>().text = "";
        // Also hides the "error" child, so it doesn't show when the panel is next opened.
        content.transform.Find("error").transform.gameObject.SetActive(false);
    }
}
