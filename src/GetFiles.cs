using UnityEngine;
using System.IO;

public class GetFiles : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Lists the .cs files at the top level of that folder under Assets; subfolders are not
		// searched. The call throws if the folder is missing.
		string[] paths = Directory.GetFiles(Application.dataPath + "/branenor/PlugTool","*.cs");
		foreach(string path in paths){
			Debug.Log(path);
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
