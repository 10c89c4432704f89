/*
 * Turns touch input into camera motion. A one-finger drag rotates the camera's parent, and a
 * two-finger pinch changes the orthographic size, after which the background quad is rescaled to
 * fill the view. Setting the public anim flag starts a coroutine that widens the view until it
 * spans a size read from the Touch component on the Touches object. pause blocks touch input but
 * not that animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class camerac : MonoBehaviour
{
    float bas, son, angle, sabit;
    public float hassasiyet = 1;
    Vector3 basvec, sonvec, basang;
    UnityEngine.Touch[] touch;
    public GameObject background,inpt;
    public bool anim;
    bool zooming;
    Touch tch;
    public bool pause;
    public Canvas gc, pc, ec;
    void Start()
    {
        // Width is height times the screen aspect. For example, size 5 on a 1920x1080 screen gives
        // height 10 and width about 17.8.
        float height = GetComponent<Camera>().orthographicSize * 2.0f;
        float width = Screen.width / (Screen.height / height);
        background.transform.localScale = new Vector3(width, height, 1);
        background.GetComponent<MeshRenderer>().sortingOrder = -2;
        
        
        tch = GameObject.Find("Touches").GetComponent<Touch>();
        transform.parent.localEulerAngles = new Vector3(20, 60, 0);

        // A missing key reads as 0 and hides the child. Values other than 0 or 1 leave it as it
        // is.
        if (PlayerPrefs.GetInt("sound") == 1)
        {
            transform.parent.GetChild(2).gameObject.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("sound") == 0)
        {
            transform.parent.GetChild(2).gameObject.SetActive(false);
        }

    }

    // Update is called once per frame
    void Update()
    {
        touch = Input.touches;

        if (touch.Length == 1 && pause==false)
        {
            // Began stores the anchor position and angles. Moved then rotates relative to that
            // anchor, not frame by frame.
            if(touch[0].phase == TouchPhase.Began)
            {
                basvec = touch[0].position;
                basang = transform.parent.localEulerAngles;
                
            }
            else if(touch[0].phase == TouchPhase.Moved)
            {
                sonvec = touch[0].position;

                float s = Screen.width / 2;

                Vector3 vfark = (sonvec - basvec);
                

                // The drag is divided by half the screen width and must stay inside (-1, 1) so
                // that Acos gets a valid input.
                if (vfark.y / s > -1 && vfark.y / s < 1 && vfark.x / s > -1 && vfark.x / s < 1)
                {

                    // pi/2 minus acos(v) equals asin(v), so a drag of half of s gives 30 degrees.
                    // A vertical drag is negated into the x rotation.
                    float ankas = -1f * (Mathf.PI / 2f - Mathf.Acos(vfark.y / s)) * Mathf.Rad2Deg;
                    float ankaos = (Mathf.PI / 2f - Mathf.Acos(vfark.x / s)) * Mathf.Rad2Deg;

                    transform.parent.localEulerAngles = basang + new Vector3(ankas, ankaos, 0);
                }
                else
                {
                    // Once the drag leaves that range, the anchor moves to the finger and the drag
                    // starts again from the current angle.
                    basvec = touch[0].position;
                    basang = transform.parent.localEulerAngles;
                }
            }

        }
        else if (touch.Length == 2 && pause == false)
        {
            // The pinch is keyed to the second finger, so it starts when that finger lands.
            if (touch[1].phase == TouchPhase.Began)
            {
                bas = Vector2.Distance(touch[0].position, touch[1].position);
                sabit = GetComponent<Camera>().orthographicSize;
            }
            else if (touch[1].phase == TouchPhase.Moved)
            {
                son = Vector2.Distance(touch[0].position, touch[1].position);
                // Size scales inversely with finger spread. A spread going from 200 to 400 pixels
                // at size 5 gives 2.5.
                GetComponent<Camera>().orthographicSize = bas * sabit / son;
                

                float height = GetComponent<Camera>().orthographicSize * 2.0f;
                float width = Screen.width / (Screen.height / height);
                background.transform.localScale = new Vector3(width, height, 1);
            }
        }

        // zooming keeps a second coroutine from starting while one is running.
        if (anim == true && zooming == false)
        {
            zooming = true;
            StartCoroutine(CAnimation());
        }
    }

    IEnumerator CAnimation()
    {
        float height = GetComponent<Camera>().orthographicSize * 2.0f;
        float width = Screen.width / (Screen.height / height);
        // Size grows by one unit per second until the view width passes twice tch.rds plus 0.5.
        while (width <= tch.rds * 2 + .5f)
        {
            GetComponent<Camera>().orthographicSize += 1f * Time.deltaTime;
            height = GetComponent<Camera>().orthographicSize * 2.0f;
            width = Screen.width / (Screen.height / height);
            background.transform.localScale = new Vector3(width, height, 1);
            yield return new WaitForEndOfFrame();

        }
        anim = false;
        zooming = false;
        StopAllCoroutines();
    }
}
