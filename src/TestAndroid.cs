/*
 * On Android, gets the current Unity activity at startup, appends the strings from three of its
 * Java methods to msg, and draws msg on screen in OnGUI.
 */
using UnityEngine;

public class TestAndroid : MonoBehaviour {
	
	string msg = "1";
	
	// Use this for initialization
	void Start () {
        using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
            using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")){
				msg = "test";
				msg = msg + jo.Call<string>("GetDeviceID");
				msg = msg + jo.Call<string>("getDeviceInfo");
				msg = msg + jo.Call<string>("getProvidersName");
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnGUI(){
		GUILayout.Label("msg:" + msg);
	}
}
