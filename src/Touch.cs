/*
 * Turns a one-finger tap into a new prefab placed with the rotation of the object tagged "aktif",
 * spending one electron and rewriting the electron label. When the placement count sr reaches s,
 * the placed object is tagged "son"; a gec request raises s and retags those objects as "Player".
 */
using UnityEngine;
using UnityEngine.UI;

public class Touch : MonoBehaviour
{
    public int s, sr, electron;
    public float rds;
    public bool sonmu, gec;
    public GameObject Check, electbox, cam, prefab;
    public AudioSource crash;
    bool dokunma;

    // Update is called once per frame
    void Update()
    {
        if (gec)
        {
            gec = false;
            sonmu = false;
            s++;
            foreach (GameObject item in GameObject.FindGameObjectsWithTag("son"))
            {
                item.tag = "Player";
            }
        }
        UnityEngine.Touch[] touch = Input.touches;
        // A tap needs exactly one finger going from Began to Ended with no Moved phase in between;
        // any drag or extra finger clears dokunma, so that touch places nothing.
        if (touch.Length != 1)
        {
            dokunma = false;
        }
        else if (touch[0].phase == TouchPhase.Began)
        {
            dokunma = true;
        }
        else if (touch[0].phase == TouchPhase.Moved)
        {
            dokunma = false;
        }
        else if (touch[0].phase == TouchPhase.Ended && dokunma)
        {
            dokunma = false;
            Yerlestir();
        }
    }

    void Yerlestir()
    {
        GameObject aktif = GameObject.FindGameObjectWithTag("aktif");
        if (Camera.main.GetComponent<camerac>().pause || electron <= 0 || !aktif.GetComponent<BoxCollider>().enabled)
        {
            return;
        }
        GameObject pivot = Instantiate(prefab);
        pivot.transform.rotation = aktif.transform.rotation;
        // The child sits rds along the pivot's own x axis, so the rotation copied from the active
        // object sets the direction in which it ends up.
        pivot.transform.GetChild(0).localPosition = new Vector3(rds, 0, 0);
        move elect = pivot.transform.GetChild(0).GetChild(0).GetComponent<move>();
        sr++;
        electron--;
        electbox.GetComponent<Text>().text = "Electrons:" + electron;
        if (sr == s)
        {
            elect.tag = "son";
        }
        if (electron == 0)
        {
            elect.sone = true;
            elect.sline = aktif;
        }
    }

    public void Wait()
    {
        Camera.main.GetComponent<camerac>().pause = true;
        Camera.main.GetComponent<camerac>().gc.enabled = false;
        Camera.main.GetComponent<camerac>().ec.enabled = true;
    }
}
