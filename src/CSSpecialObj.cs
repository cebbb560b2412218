/*
 * Base for special scene objects: holds spawn settings, the role reference and a removal delegate.
 * BaseDestroyThis passes the object to destroyThis when one is set, leaving removal to that
 * handler, and otherwise destroys the GameObject.
 */
using UnityEngine;

public class CSSpecialObj : MonoBehaviour
{

	public delegate void DestroyThis(CSSpecialObj obj);
    public float rota;
    public float distance;
    public int districtMin;
    public int districtMax;
	public DestroyThis destroyThis;
	[HideInInspector]
	public CSRole role;
	[HideInInspector]
	public int lastDistrict = 0;
        
	protected float sceneRight
	{
		get
		{
			return (float)Screen.width * (Camera.main.orthographicSize / Screen.height) * 2;
		}
	}

    // Use this for initialization
    void Start ()
    {
    
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

	protected void BaseDestroyThis()
	{
		if (destroyThis != null)
		{
			 destroyThis (this);
		}
		 else
		{
			Destroy(gameObject);
		}
	}
}
