/*
 * Picks the main camera's orthographic size from the screen aspect ratio once at start, with wider
 * screens getting a smaller size. For example, 16:9 (1.78) gives 8 and 4:3 (1.33) gives 11.
 */
using UnityEngine;

public class CameraSize : MonoBehaviour
{
    void Start()
    {
        if (Camera.main.aspect > (7/4.0))
        {
            Camera.main.orthographicSize = 8f;
        }

        else if (Camera.main.aspect >= (8/5.0))
        {
            Camera.main.orthographicSize = 9f;
        }

        else if (Camera.main.aspect >= (3/2.0))
        {
            Camera.main.orthographicSize = 9.5f;
        }

        else
        {
            Camera.main.orthographicSize = 11f;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
