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
        // rr is half the view width.
        float rr = _camera.orthographicSize / Screen.height;
        // With x at half the view width, world x = 0 lands on the screen's left edge.
        transform.position = new Vector3(Screen.width * rr, 0, transform.position.z);
    }
}
