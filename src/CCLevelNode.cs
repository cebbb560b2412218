using UnityEngine;

public class CCLevelNode : MonoBehaviour
{

	/// <summary>
	/// Level node data edited on a scene object.
	/// </summary>
	[SerializeField]
	public CDLevelNode nodeData;
    // Use this for initialization
    void Start()
    {
    
    }

    // Update is called once per frame
    void Update()
    {
    
    }
}
