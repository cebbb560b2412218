/*
 * Draws an aiming arrow as a row of nodes that sweeps up and down between world y = -2.7 and 2.7.
 */
using UnityEngine;

public class CLionArrow : MonoBehaviour
{
    public GameObject nodeObject;
    public GameObject endObject;
    public float width;
    public int nodeCount = 5;
    public float velocity;

    private Vector3 _arrowVector;
    private float _height = 0;
    private GameObject[] _nodes;

    const float boundary = 2.7f;
    private bool isUp=true;
    public Vector3 arrowVector
    {
        get { return _arrowVector; }
    }

    void Start()
    {
        _nodes = new GameObject[nodeCount];
        _nodes[0] = nodeObject;
        // The first and last slots reuse nodeObject and endObject. Only the slots between them are
        // clones, placed under the same parent.
        for (int i = 1; i < nodeCount - 1; i++)
        {
            _nodes[i] = GameObject.Instantiate(nodeObject) as GameObject;
            _nodes[i].transform.parent = nodeObject.transform.parent;
        }
        _nodes[nodeCount - 1] = endObject;
    }

	void Update()
	{
		// Moves _height back and forth between 0 and 1 at velocity per second, clamping it at each
		// end.
		if (isUp)
		{
			_height += Time.deltaTime * velocity;
			if (_height > 1)
			{
				isUp = false;
				_height = 1;
			}
		}
		else
		{
			_height -= Time.deltaTime * velocity;
			if (_height < 0)
			{
				isUp = true;
				_height = 0;
			}
		}
		// The y value is relative to this object. At y = 1 with _height 0.5 it is Lerp(-3.7, 1.7,
		// 0.5) = -1, which aims at world y = 0.
		_arrowVector = new Vector3(width, Mathf.Lerp(-boundary- transform.position.y, boundary- transform.position.y, _height));

        Vector2 dv = _arrowVector / _nodes.Length;
        for (int i=0;i< _nodes.Length;i++)
        {
            // Node i sits at (i + 1) / N along the vector, so the last node lands on its tip.
            _nodes[i].transform.localPosition = new Vector3(dv.x * (i+1), dv.y * (i + 1), 0);
            float angle = Vector3.Angle(Vector3.right, _arrowVector.normalized);
			// Vector3.Angle has no sign, so the sign of y decides whether the node tilts up or
			// down.
			_nodes[i].transform.localRotation = Quaternion.Euler(0, 0, _arrowVector.y > 0 ? angle : -angle);
		}
	}
}
