/*
 * Start builds two name-part lists from a tab-separated text asset and fills the input with a
 * random pairing. OnSubmitName cuts the text at the first tab and removes carriage returns. It
 * then checks the name with CPlugTool.isLegalName and either shows an error box or passes the name
 * to CGameUI.
 */
using UnityEngine;
using System.Collections.Generic;

public class SYDEDEXInputName : MonoBehaviour {

	public UIInput input;
	public List<string> firstName;
	public List<string> secondName;
	public TextAsset text;
	// Use this for initialization
	void Start () {
		firstName = new List<string> ();
		secondName = new List<string> ();
		// 加载名字取名列表
		if (text != null) 
		{
			// Splitting on each newline character separately turns "\r\n" into an empty extra
			// entry. Such entries have no tab and are skipped below.
			string[] strList = text.text.Split (System.Environment.NewLine.ToCharArray ());
			for (int i = 0; i < strList.Length; i++)
			{
				string[] name = strList [i].Split ('\t');
				// A usable line has exactly one tab, such as "A\tB". Lines with no tab or with two
				// tabs are ignored.
				if(name.Length != 2)
				{
					continue;
				}
				// Empty halves are skipped on their own, so the two lists can differ in length.
				if(!string.IsNullOrEmpty(name[0])) //不为空时才添加
				firstName.Add (name [0]);
				if(!string.IsNullOrEmpty(name[1])) //不为空时才添加
				secondName.Add (name [1]);
			}
		}
		
		RandomName ();
	}
	
	void OnSubmitName(string inputString)
	{        
		if(string.IsNullOrEmpty(inputString)) //输入为空时
		{
			return;
		}
		
		// Everything from the first tab onward is dropped.
		int i = inputString.IndexOf('\t');  //将"位如化\t"类型的字符串替换为“未如化”
		if(i!= -1) {inputString = inputString.Remove(i); }		

		
		//为消除回车
		char[] chars = inputString.ToLower().ToCharArray();

		for (int a = chars.Length - 1 ; a >= 0 ; a--)
		{
			int unicodeNum = System.Convert.ToInt32(chars[a]);

			if (unicodeNum == 13)
			{
				// Removes carriage returns (code 13), from the end so the earlier indices hold.
				inputString = inputString.Remove(a , 1);
			}
		}
	
		if(!CPlugTool.isLegalName(inputString))
		{
			// An illegal name shows a box with a single "sure" button and is not submitted.
			CGameUI.instance.pTooltip.ShowBox("名字中含有非法字符，请重新输入",null,new string[]{ Localization.instance.Get("sure")});
			return ;
		}

		CGameUI.instance.OnSubmitName(inputString);

	}
	
	public void RandomName()
	{
		// Without a name list nothing is offered.
		if (firstName.Count == 0 || secondName.Count == 0)
		{
			return;
		}
		// The integer Random.Range excludes its upper bound, so the index stays inside the list.
		string f = firstName [Random.Range (0, firstName.Count )];
		string s = secondName [Random.Range (0, secondName.Count )];
		input.text = f + s;
	}

	// Update is called once per frame
	void Update () 
	{
			
	}


}
