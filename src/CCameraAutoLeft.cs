using UnityEngine;

public class CCameraAutoLeft : MonoBehaviour
{
    private Camera _camera;

    private void Start()
    {
        _camera = GetComponent<Camera>();
    }

    void Update()
    {
        // World units per screen pixel: orthographicSize covers half the screen height, so width *
        // unitsPerPixel is half the view width.
        float unitsPerPixel = _camera.orthographicSize / Screen.height;
        // With x at half the view width, world x = 0 lands on the screen's left edge.
        transform.position = new Vector3(Screen.width * unitsPerPixel, 0, transform.position.z);
    }
}
