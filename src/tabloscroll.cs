/*
 * Makes this object follow the content object each frame, along y when named "sol" and otherwise
 * along x.
 */
using UnityEngine;

public class tabloscroll : MonoBehaviour
{

    public GameObject content;
    /// <summary>
    /// This object's own position, stored at Start and again after each move.
    /// </summary>
    Vector3 eski;

    void Start()
    {
        eski = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        if (content.transform.position != eski)
        {
            if (gameObject.name == "sol")
            {
                gameObject.transform.position = new Vector3(transform.position.x, content.transform.position.y, transform.position.z);
            }
            else
            {
                gameObject.transform.position = new Vector3(content.transform.position.x, transform.position.y, transform.position.z);
            }
            // Stored after moving so the next frame's check compares against the new position.
            eski = transform.position;
        }
    }
}
