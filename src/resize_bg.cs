/*
 * Stretches this object once at start to fill the main orthographic camera's view.
 */
using UnityEngine;

public class resize_bg : MonoBehaviour
{

    void Start()
    {
        float height = Camera.main.GetComponent<Camera>().orthographicSize * 2.0f;
        // Width is height times the screen aspect, e.g. size 5 at 1920x1080 gives 10 by 17.78.
        float width = Screen.width / (Screen.height / height);
        transform.localScale = new Vector3(width, height, 1);
    }

    void Update()
    {

    }
}
