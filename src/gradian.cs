/*
 * Builds a screen-sized texture whose colour runs between two endpoint colours along 45-degree
 * anti-diagonals, then sets it as the main texture of cb2's material.
 */
using UnityEngine;

public class gradian : MonoBehaviour
{
    public GameObject cb2;
    int x;
    int y;
    void Start()
    {
        x = Screen.width;
        y = Screen.height;
        Gradyan(cb2,Screen.width,Screen.height);

        

    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void Gradyan(GameObject obje,int wt,int ht)
    {
        Texture2D tex = new Texture2D(wt, ht);
        Color32 basc,sonc;
        basc = new Color(255f, 255f, 255f, 255f);
        sonc = new Color(255f, 255f, 255f, 0f);
        int angle = 45;
        // With tan 45 equal to 1, y becomes width plus height, which is the number of diagonals
        // that cover the screen. For example, 1920x1080 gives 3000.
        y += (int)(x * Mathf.Tan(angle * Mathf.Deg2Rad));
        float angleL = y * Mathf.Cos(angle * Mathf.Deg2Rad);
        
        // Each channel's step per unit of length along the gradient direction is its total change
        // divided by angleL.
        float lr = (sonc.r - basc.r) / angleL;
        float lg = (sonc.g - basc.g) / angleL;
        float lb = (sonc.b - basc.b) / angleL;
        float la = (sonc.a - basc.a) / angleL;
        for (int i = 0; i <= y; i++)
        {
            float iL = i * Mathf.Cos(angle * Mathf.Deg2Rad);
            
            for (int j=0;j<= i;j++)
            {
                // k equals i minus j, so every pixel on diagonal i gets the same colour.
                int k = (int)(i-(j / Mathf.Tan(angle * Mathf.Deg2Rad)));

                if(k<=wt && j<= ht)
                {
                    tex.SetPixel(k, j, new Color32((byte)(basc.r + lr * iL), (byte)(basc.g + lg * iL), (byte)(basc.b + lb * iL), (byte)(basc.a + la * iL)));
                }


            }
        }
        // Apply sends the SetPixel changes to the GPU.
        tex.Apply();
        obje.GetComponent<Renderer>().material.mainTexture = tex;
    }
}
