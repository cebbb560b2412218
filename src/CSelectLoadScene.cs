/*
 * Chooses oldUser's scene if a tips.bin file exists in persistent data, otherwise newUser's.
 */
using UnityEngine;

public class CSelectLoadScene : MonoBehaviour
{
	public int newUser;

	public int oldUser;

	public CLoadScene loadScene;

	private void Start()
	{
		if (System.IO.File.Exists(Application.persistentDataPath + "/tips.bin"))
		{
			this.SetLoadIndex(this.oldUser);
		}
		else
		{
			this.SetLoadIndex(this.newUser);
		}
	}

	private void SetLoadIndex(int index)
	{
		if (this.loadScene != null)
		{
			this.loadScene.sceneLevel = index;
		}
		else
		{
			// With no loader assigned, the level loads immediately.
			Application.LoadLevel(index);
		}
	}
}
