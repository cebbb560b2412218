using UnityEngine;

[System.Serializable]
public class CLadderNode
{
	/// <summary>
	/// One flag per monkey slot; true means that slot throws at this step.
	/// </summary>
	public bool[] isEnabels;
}

public class CChunk : MonoBehaviour
{
	/// <summary>
	/// Per-chunk settings edited in the scene.
	/// </summary>
	public float param;
	public EChunkType type;
	public CLadderNode[] ladderNode;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
