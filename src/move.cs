/*
 * Moves one orbiting game object around a pivot each frame and handles its trail, its collisions
 * and its pickups. Shared round state lives in the Touch component on "Touches": sr, s, sonmu,
 * rds, electron and Check. When this object is the tracing one, Start gives it a child
 * LineRenderer, and Update grows that line until the traced length equals 2π·rds. Collisions
 * between Player or "son" objects lower sr, end tracing and send the object drifting outward. The
 * object is destroyed once it is farther from the origin than the camera.
 */
using UnityEngine;
using UnityEngine.UI;

public class move : MonoBehaviour
{
    public int enumber;
    /// <summary>
    /// The turn rate is angle × speed = 80 × "espeed" degrees per second; with espeed 1, one lap
    /// takes 4.5 s.
    /// </summary>
    int angle = 10, rekor, speed = 8;
    GameObject tch, ln;
    float lnl;
    int index;
    LineRenderer lr;
    Vector3 bas, son;
    public GameObject sline, sonelcline;
    Touch t;
    bool durum;
    public bool cık,sone;
    public Material blackmat;
    void Start()
    {
        cık = false;
        tch = GameObject.Find("Touches");
        t = tch.GetComponent<Touch>();
        // && binds tighter than ||, so this means (sr == s and tag "son") or sone.
        if (t.sr == t.s && gameObject.tag == "son"||sone==true)
        {
            durum = true;
            // The trail object is a child of this transform, so destroying the orbit rig also
            // removes it.
            ln = new GameObject();
            ln.transform.parent = transform;
            ln.transform.position = Vector3.zero;
            if (sone == false)
            {
                sline = GameObject.FindGameObjectWithTag("aktif");
            }
            else
            {
                // With sone true, the calls below still use sline, so it must already be set.
                sonelcline = GameObject.FindGameObjectWithTag("aktif");
                sonelcline.GetComponent<BoxCollider>().enabled = false;
                sonelcline.GetComponent<Animator>().SetBool("siyah", false);
            }
        
            foreach (var item in GameObject.FindGameObjectsWithTag("deaktif"))
            {
                item.GetComponent<BoxCollider>().enabled = false;
            }
            sline.GetComponent<Animator>().SetBool("kapat", true);
            sline.GetComponent<BoxCollider>().enabled = false;
            ln.AddComponent<LineRenderer>();
        
            ln.GetComponent<Renderer>().material = blackmat;
            lr = ln.GetComponent<LineRenderer>();
            // The trail starts empty; Update appends one point each frame, with index as the next
            // slot.
            lr.positionCount = 0;
            t.sonmu = true;
            lr.startWidth = .1f;
            bas = transform.position;
            son = bas;
            if (gameObject.tag == "ep")
            {
                transform.GetChild(0).GetComponent<MeshRenderer>().sortingOrder = 3;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Camera.main.GetComponent<camerac>().pause == false)
        {
            if(gameObject.tag!="ep" && gameObject.tag != "coin")
            {
                // Rotating the grandparent makes the object orbit that pivot at the offset given
                // by the parent's local position.
                transform.parent.transform.parent.transform.Rotate(new Vector3(0, 90, 0), angle * Time.deltaTime * speed * PlayerPrefs.GetFloat("espeed"));
                if (cık)
                {
                    // The step is along the parent's own offset and proportional to it, so the
                    // drift speeds up: an offset of (2,0,0) moves 6 units per second at first.
                    transform.parent.transform.Translate(transform.parent.transform.localPosition*Time.deltaTime*3,Space.Self);
                }
            }
            else if(gameObject.tag == "ep")
            {
                transform.parent.Rotate(new Vector3(0, 90, 0), angle * Time.deltaTime * speed * PlayerPrefs.GetFloat("espeed"));
                // Copies the camera's rotation so the child always faces the camera.
                transform.GetChild(0).transform.rotation = Camera.main.transform.rotation;
            }
            else if (gameObject.tag == "coin")
            {
                transform.parent.Rotate(new Vector3(0, 90, 0), angle * Time.deltaTime * speed * PlayerPrefs.GetFloat("espeed"));
            }
            // The whole rig is removed once the object passes the camera's distance; a tracing
            // object first gives back sline's collider and animation.
            if (Vector3.Distance(transform.position, Vector3.zero) > Vector3.Distance(tch.GetComponent<Touch>().cam.transform.position, Vector3.zero)&&gameObject.tag!="ep")
            {
                if (durum)
                {
                    sline.GetComponent<BoxCollider>().enabled = true;
                    sline.GetComponent<Animator>().SetBool("kapat", false);
                }
                Destroy(gameObject.transform.parent.transform.parent.gameObject);
            }
            if (t.sr == t.s && gameObject.tag == "son")
            {
                t.Check.SetActive(true);
                if (t.sonmu == true)
                {
                    // A full lap is the circumference: with rds = 3, about 18.85 units traced sets
                    // gec and hides the trail.
                    if (lnl >= 2 * Mathf.PI * t.rds)
                    {
                        t.Check.SetActive(false);
                        sline.GetComponent<Animator>().SetBool("kapat", false);
                        ln.SetActive(false);
                        t.gec = true;
                    }
                    else if (lr != null)
                    {
                        // Summing the distances moved each frame approximates the arc length
                        // travelled.
                        lnl += Vector3.Distance(son, transform.position);
                        son = transform.position;

                        lr.positionCount = index + 1;
                        lr.SetPosition(index, transform.position);

                        index++;
                    }

                }
            }
            if (sone == true)
            {
                // Tracing ends when electrons have been collected; a finished lap without
                // electrons calls t.Wait() on every frame.
                if (lnl >= 2 * Mathf.PI * t.rds || t.electron > 0)
                {
                    if (t.electron > 0)
                    {
                        sline.GetComponent<Animator>().SetBool("kapat", false);
                        sonelcline.GetComponent<BoxCollider>().enabled = true;
                        sonelcline.GetComponent<Animator>().SetBool("siyah", true);
                        ln.SetActive(false);
                        sone = false;
                    }
                    else
                    {
                        t.Wait();
                    }

                }

                lnl += Vector3.Distance(son, transform.position);
                son = transform.position;

                lr.positionCount = index + 1;
                lr.SetPosition(index, transform.position);

                index++;
            }


            // This runs once a collision has cleared sonmu; the empty catch lets the animator
            // reset still run if the collider access throws.
            if (durum == true && t.sonmu == false && sone == false)
            {
                Destroy(ln);

                try
                {
                    sline.GetComponent<BoxCollider>().enabled = true;
                }
                catch
                {
                }

                sline.GetComponent<Animator>().SetBool("kapat", false);
            }
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        // Only Player or "son" objects react to triggers; the other object's tag picks crash, coin
        // or electron pickup.
        if(gameObject.tag == "Player" || gameObject.tag == "son")
        {
            if (other.tag == "Player"||other.tag=="son")
            {
                if (t.sonmu == true)
                {
                    t.sonmu = false;
                    t.Check.SetActive(false);
                }
                if (sone == true)
                {
                    sline.GetComponent<Animator>().SetBool("kapat", false);
                    sonelcline.GetComponent<BoxCollider>().enabled = true;
                    sonelcline.GetComponent<Animator>().SetBool("siyah", true);
                    ln.SetActive(false);
                    sone = false;
                    t.Wait();
                }

                // Both colliding objects run this handler, so a crash between two objects that
                // carry this component lowers sr by two.
                t.sr--;
                cık = true;
                t.crash.Play();
            }
            else if(other.tag == "coin")
            {
                other.gameObject.SetActive(false);
                // The coin total is saved right away under the key that item_properties shows.
                PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin") + 1);
            }
            else if(other.tag == "ep")
            {
                
                // Adds the pickup's enumber to the electron count and refreshes its label; the
                // pickup is only deactivated.
                tch.GetComponent<Touch>().electron += other.GetComponent<move>().enumber;
                tch.GetComponent<Touch>().electbox.GetComponent<Text>().text = "Electrons:" + tch.GetComponent<Touch>().electron;
                other.gameObject.SetActive(false);
            }
        }
    }
}
