/*
 * Serializable level description. A chunk holds placed items, each with type, position, rotation
 * and scale, plus ladder rows. Level data lists its nodes and the names of its hooray chunks, and
 * the resolved hooray chunk list is left out of XML.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

[System.Serializable]
public class CDQuaternion
{
	public CDQuaternion(){}
	public CDQuaternion(float _x,float _y,float _z,float _w)
	{
		x=_x;
		y=_y;
		z=_z;
		w=_w;
	}
	public CDQuaternion(Quaternion quaternion)
	{
		x=quaternion.x;
		y=quaternion.y;
		z=quaternion.z;
		w=quaternion.w;
	}
	public float x;
	public float y;
	public float z;
	public float w;

	/// <summary>
	/// Builds a new Quaternion from the stored fields on each read; since Quaternion is a struct,
	/// changing the returned value leaves x, y, z and w unchanged.
	/// </summary>
	public Quaternion quaternion
	{
		get
		{
			return new Quaternion(x,y,z,w);
		}
	}
}


[System.Serializable]
public class CDLeveItem
{
	public SceneItemType type;
	public CDVector3 position;
	public CDQuaternion rotation;
	public CDVector3 scale;
}

[System.Serializable]
public class CDLevelChunk
{
	[XmlAttribute]
	public string name;
	[XmlAttribute]
	public EChunkType type;
	[XmlAttribute]
	public float param;
	public List<CDLeveItem> items;
	public CLadderNode[] ladderNode;
}

[System.Serializable]
public class CDLevelData
{
	public List<string> hoorayChunksName;
	
	/// <summary>
	/// Skipped by XML serialization; only the names in hoorayChunksName are stored.
	/// </summary>
	[XmlIgnore]
	public List<CDLevelChunk> hoorayChunks;
	public List<CDLevelNode> nodes;
}
