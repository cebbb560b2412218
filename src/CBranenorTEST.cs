/*
 * Parses msg as JSON at startup and logs the score of its first element, 0 for the default text;
 * SBCToDBC turns full-width characters into half-width ones.
 */
using UnityEngine;
using LitJson;

public class CBranenorTEST : MonoBehaviour {

	public GameObject tmp;

	public string msg = @"[{""score"":0}]";
	
	// Use this for initialization
	void Start () {

		JsonData jData = JsonMapper.ToObject(msg);

		Debug.Log (jData [0] ["score"]);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public string SBCToDBC(string input){  
		char[] chars = input.ToCharArray();  
		for (int i = 0; i < chars.Length; i++)  
		{  
			if (chars[i] == 12288)  
			{  
				chars[i] = (char)32;  
				continue;  
			}  
			// The ideographic space 12288 becomes a plain space, and 65281..65374 shift by 65248
			// to 33..126, so 'Ａ' (65313) becomes 'A' (65).
			if (chars[i] > 65280 && chars[i] < 65375)  
				chars[i] = (char)(chars[i] - 65248);  
			
		}  
    	return new string(chars);  
	} 
}
