/*
 * Moves a mount between two heights by driving its transform directly rather than with forces.
 * With no touch, it climbs at _velocity until y passes +_boundary. While a touch is held, it dives
 * until y passes -_boundary. The flags _isTop, _IsDown and _isBottom form the state shared by
 * Update, the touch handlers and the boundary collisions.
 */
using UnityEngine;


public class CMPinky : CSMount
{


    private bool _isTop;
    private bool _IsDown;
    private bool _isBottom;

    [SerializeField]
    private float _velocity = 5;
    [SerializeField]
    private float _boundary = 2.5f;

    void Start () {
    }

    void Update()
    {
        UpdateMount();

        // Climbing state: no touch is held and the top has not been reached.
        if (!_isTop && !_IsDown)
        {
            if (transform.position.y > _boundary)
            {
                _isTop = true;
            }
            else
            {
                transform.Translate(0, _velocity * Time.deltaTime, 0);
            }
        }
        else if (_IsDown && !_isBottom)
        {
            // Diving state: a touch is held and the bottom has not been reached.
            if (transform.position.y < -_boundary)
            {
                _isBottom = true;
            }
            else
            {
                transform.Translate(0, -_velocity * Time.deltaTime, 0);
            }
        }
        else
        {
            // Once either limit is reached, any velocity from physics is zeroed so the mount holds
            // its height.
            rigidbody.velocity = Vector3.zero;
        }
    }

    public override void InputTouchBegin(float x, float y)
    {
        base.InputTouchBegin(x, y);
        _IsDown = true;
        // Clearing _isTop means the mount climbs again as soon as the touch ends.
        _isTop = false;

        // The trailer is hidden while diving and shown again on release.
        trailer.SetActive(false);
    }
    public override void InputTouchEnd(float x, float y)
    {
        Debug.Log("InputTouchEnd");
        _IsDown = false;
        // Resetting _isBottom lets the next held touch dive again.
        _isBottom = false;

        trailer.SetActive(true);
    }
    

    void OnCollisionEnter(Collision collision)
    {
        // Hitting a boundary object ends the current move early. The top only counts while
        // climbing, and the bottom only while diving.
        if (collision.gameObject.name == "bianjie_top" && !_IsDown)
        {
            _isTop = true;
        }
        else if (collision.gameObject.name == "bianjie_bottom" && _IsDown)
        {
            _isBottom = true;
        }
    }
}
