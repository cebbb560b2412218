/*
 * Stores a position as three serializable floats and copies it to and from Unity's Vector3 one
 * component at a time.
 */
using UnityEngine;
using LitJson;
[System.Serializable]
public class CDVector3
{
	public float x;
	public float y;
	public float z;
	public CDVector3(float _x,float _y ,float _z)
	{
		x=_x;
		y=_y;
		z=_z;
	}
	public CDVector3(Vector3 vector)
	{
		x=vector.x;
		y=vector.y;
		z=vector.z;
	}
	public CDVector3(){}
	public Vector3 vecotr3()
	{
		return new Vector3(x,y,z);
	}
}
