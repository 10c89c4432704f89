/*
 * Runs a step-by-step tutorial over the additively loaded oyun scene. Each child of this object is
 * one step, shown in order as Devam is called, and each step sets the camerac pause flag.
 * Finishing or skipping loads the anamenu scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Tutorial : MonoBehaviour
{
    int n = 0;
    void Awake()
    {
        SceneManager.LoadScene("oyun", LoadSceneMode.Additive);
    }
    IEnumerator Start()
    {
        // Waits one frame so the additively loaded scene exists before it is made active.
        yield return null;
        SceneManager.SetActiveScene(SceneManager.GetSceneByName("oyun"));
        Camera.main.GetComponent<camerac>().pause = true;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void Devam()
    {
        transform.GetChild(n).gameObject.SetActive(false);
        n++;
        // Steps 1, 4 and 5 unpause. For example, from n=0 child 0 hides, n becomes 1, the camera
        // unpauses and child 1 shows.
        if (n == 1 || n == 4 || n == 5)
        {
            Camera.main.GetComponent<camerac>().pause = false;
        }
        else
        {
            Camera.main.GetComponent<camerac>().pause = true;
        }
        if (n < transform.childCount)
        {
            transform.GetChild(n).gameObject.SetActive(true);
        }
        else
        
        {
                 SceneManager.LoadScene("anamenu", LoadSceneMode.Single);

        }
    }
    public void Skip()
    {
                 SceneManager.LoadScene("anamenu", LoadSceneMode.Single);

    }
}
