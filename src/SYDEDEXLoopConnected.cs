/*
 * Builds an endless vertical list from a fixed set of children. Start clones bufferNumber copies,
 * cycling through the templates, and spaces them height apart around the middle index. Each frame,
 * Resush checks whether UICenterOnChild has centred the middle element. If not, Sort moves the
 * element at one end to the other end until the centred one is in the middle.
 */
using UnityEngine;
using System.Collections.Generic;

public class SYDEDEXLoopConnected : MonoBehaviour {

	public int bufferNumber;
	public float height;
	public GameObject[] objs;
	List<GameObject> _currentList;
	public UICenterOnChild centerOnChild;
	// Use this for initialization
	void Start () 
	{
		int indexOffset = bufferNumber / 2;
		_currentList = new List<GameObject> ();
		for (int i = 0; i < bufferNumber; i++)
		{
			GameObject obj = NGUITools.AddChild(this.gameObject,objs[ i % objs.Length] );
			obj.SetActive(true);
			obj.transform.parent = this.transform;
			// With bufferNumber 5, indexOffset is 2 and the copies sit at y = 2h, h, 0, -h and
			// -2h, first on top.
			obj.transform.localPosition = new Vector3(0,height * (indexOffset - i),0);
			_currentList.Add( obj);
		}

	
	}

	void Resush()
	{
		if (centerOnChild.centeredObject != _currentList [_currentList.Count / 2])
		{
			int index = _currentList.Count /2;
			for(int i =0; i < _currentList.Count; i++)
			{
				if( centerOnChild.centeredObject == _currentList[i] )
				{
					Debug.Log("Resush:" + i);
					// A centred element below the middle (i > index) moves the top element to the
					// bottom. One above the middle moves the bottom element to the top.
					Sort(i > index);
					// Each pass shifts the list by one, so the call repeats until the centred
					// element reaches the middle. If the centred object is not in the list, the
					// loop finds nothing and stops.
					Resush();
					break;
				}
			}
		}
	
	}

	void Sort(bool forward)
	{
		GameObject temp = _currentList [forward?0:(_currentList.Count -1)];
		for (int i = 0; i < _currentList.Count -1 ; i++)
		{
			if(forward )
			{
				_currentList[i] = _currentList[i+1];
			}
			else
			{
				_currentList[_currentList.Count -1 - i] = _currentList[_currentList.Count -2- i];
			}
		}

		// After the shift, the far end still holds the old end element. The moved element is
		// placed one height beyond it, below for forward and above for backward.
		temp.transform.localPosition = new Vector3(0,(forward?-height:height) + _currentList[forward?(_currentList.Count -1):0].transform.localPosition.y,0);
		_currentList[forward?(_currentList.Count-1):0] = temp;
	}
	
	// Update is called once per frame
	void Update () 
	{
		Resush ();
	}
}
