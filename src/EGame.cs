using UnityEngine;

public class EGame : MonoBehaviour {

	public string msg = string.Empty;

	// Use this for initialization
	void Start () {
	
	}

	public void PayResult( string result )
	{
		msg += "\n" + result;
	}
	
	public void Pay( string alia , int code )
	{
		#if UNITY_ANDROID && !UNITY_EDITOR
		using (AndroidJavaClass jc = new AndroidJavaClass ("cn.play.egamesmsoffline.EGamesPay"))
		{

		
			msg +="\n>>>" + code;

			jc.CallStatic ("PayTest" , alia , "sssss" , gameObject.name, "PayResult" , code);
		
		msg +="\n1over:" + code;
		}
		#endif

		msg +="\n2over:" + code;
	}

	void OnGUI()
	{
		GUI.Label (new Rect (100, 0, 500, 1000), msg);
		
		if( GUI.Button( new Rect( 0, 0, 100, 100 ), "pay 0" ) )
		{
			Pay( "11000" , 0);
		}




		
		
		
		
		if( GUI.Button( new Rect( 0, 100, 100, 100 ), "pay 1" ) )
		{
			Pay( "11000" , 1);
		}
		
		if( GUI.Button( new Rect( 0, 200, 100, 100 ), "pay -100" ) )
		{
			Pay( "11000" , -100);
		}
	}

}
