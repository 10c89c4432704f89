/*
 * Slides the first child sideways in 15-unit steps, one per frame, once ani is set and trx is at
 * least 15 in size; yon sets the direction.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class atombar : MonoBehaviour
{
    public float trx;
    public int yon = -1;
    public bool ani;
    void Start()
    {
      
    }

    // Update is called once per frame
    void Update()
    {
        if (ani&&Mathf.Abs(trx) >= 15)
        {        
                    StartCoroutine(Animate());
           ani = false;
        }
        
    }
    IEnumerator Animate()
    {
        // Steps until i reaches |trx|, so trx = 40 gives i = 0, 15, 30: three steps, 45 units in
        // total.
        for(float i = 0; i < Mathf.Abs(trx); i += 15)
        {
            transform.GetChild(0).transform.Translate(15 * yon, 0, 0);
            yield return new WaitForEndOfFrame();
        }
    }
}
