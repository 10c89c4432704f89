using UnityEngine;
using UnityEngine.UI;

public class responsive : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        gameObject.GetComponent<CanvasScaler>().scaleFactor = gameObject.GetComponent<CanvasScaler>().scaleFactor * Screen.height / 800;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
