/*
 * Each frame, compares the role's current mount type with the last type seen. On a change, it
 * hides the old type's object group and shows the new one. mountObjs is indexed by the EMountType
 * value, so its order must follow that enum. While the role has no mount, nothing changes.
 */
using UnityEngine;

// 管理IGameUI中 随冲刺次数 不同位置 不同模型的装饰物
public class SYDEDEXConsole : MonoBehaviour {


	public CConsoleObj[] mountObjs;

	EMountType _currentType = EMountType.EMT_NONE;
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if( CSceneObjManage.instance.mRole.Mount != null
		   && CSceneObjManage.instance.mRole.Mount.mountType != _currentType)
		{
			// _currentType starts as EMT_NONE, so on the first change there is no group to hide.
			if(_currentType != EMountType.EMT_NONE)
			{
				foreach(GameObject obj in mountObjs[(int)_currentType].objs)
				{
					obj.SetActive(false);
				}
			}
			_currentType = CSceneObjManage.instance.mRole.Mount.mountType;
			foreach(GameObject obj in mountObjs[(int)_currentType].objs)
			{
				obj.SetActive(true);
			}
		}
	}

	[System.SerializableAttribute]
	public class CConsoleObj
	{
		public GameObject[] objs;
	}
}
