using UnityEngine;

public class CGameConsole : MonoBehaviour {


	// 火箭对象
	public CSRocket mRocket ;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

		if (Input.GetKeyDown (KeyCode.W))
		{
			LeftButtonDown();

		}


		

		if (Input.GetKeyUp (KeyCode.W))
		{

			LeftButtonUp();
		}


		if (Input.GetKeyDown(KeyCode.R)) 
		{
			if( Time.timeScale == 1 )
			{
				Time.timeScale = 0;
			}
			else if( Time.timeScale == 0 )
			{
				Time.timeScale = 1;
			}

		}


	}




	/// <summary>
	/// Lefts the button down. 模拟 鼠标的左键按下
	/// </summary>
	void LeftButtonDown()
	{

		CSceneObjManage.instance.InputTouchBegin (Input.mousePosition.x , Input.mousePosition.y);
	}

	/// <summary>
	/// Lefts the button up. 模拟 鼠标的左键释放
	/// </summary>
	void LeftButtonUp()
	{


		CSceneObjManage.instance.InputTouchEnd (Input.mousePosition.x , Input.mousePosition.y);
	}


	/// <summary>
	/// Rights the button down. 模拟 鼠标的右键按下
	/// </summary>
	void RightButtonDown()
	{

	}




}
