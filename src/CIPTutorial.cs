/*
 * Tutorial pop-up reached through a static instance that SetInstance assigns. ShowTutorialPanel
 * picks the child panel for a scene item type, freezes time and shows it. closeTutorialPanel, or
 * either close_ handler, hides it and restores time.
 */
using UnityEngine;

public class CIPTutorial : CUIPopBox {
public GameObject ttl_touch;
public GameObject ttl_shortDash;
public GameObject ttl_unlockBuddies;
public GameObject ttl_food;
private GameObject _current;
	void Start () {
	}
	
	void Update () {


	}
	/// <summary>
	/// The instance is set only in SetInstance, not in Awake, so it stays null until that method is
	/// called.
	/// </summary>
	static CIPTutorial _instance;
  	public static CIPTutorial instance
    {
        get { return _instance; }
    }
	
	public void SetInstance(){
		_instance = this;
	}
	
	public void ShowTutorialPanel(SceneItemType type)
	{
		Debug.Log("ShowTutorialPanel:"+type);
		// The touch and short-dash panels show on every call. The buddy panel shows only while
		// buddies are locked, and the food panel only once, because tutoral_food is set as soon as
		// that panel is chosen.
		switch (type) {
			case SceneItemType.SIT_Tutorial_Touch:
				_current = ttl_touch;
				break;
			case SceneItemType.SIT_Tutorial_ShortDash:
				_current = ttl_shortDash;
				break;
		case SceneItemType.SIT_Tutorial_UnLockBuddies:
		case SceneItemType.SIT_Mount_Banana:
		case SceneItemType.SIT_Mount_Beehive:
		case SceneItemType.SIT_Mount_PinkyBalloon:
		case SceneItemType.SIT_Mount_Sliver:
			Debug.Log("SIT_Tutorial_UnLockBuddies:"+!CGameData.instance.isUnlockByBuddie());
			if(!CGameData.instance.isUnlockByBuddie()) {
				_current = ttl_unlockBuddies;
			}
			break;
			case SceneItemType.SIT_Tutorial_Food:
			case SceneItemType.SIT_Food_1:
			case SceneItemType.SIT_Food_2:
			Debug.Log("SIT_Tutorial_Food:"+!CGameData.instance.userData.tutoral_food);
			if(!CGameData.instance.userData.tutoral_food) {
			CGameData.instance.userData.tutoral_food = true;
				_current = ttl_food;
			}
			break;
		}
		
		// Types with no panel, or whose condition fails while no panel is open, return here
		// without pausing the game.
		if(_current == null)
		{
			return ;
		}
		Time.timeScale = 0;
		gameObject.SetActive(true);
		_current.SetActive(true);
	}
	
	public void closeTutorialPanel()
	{
		Time.timeScale = 1;
		_current.SetActive(false);
		_current = null;
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Each close handler hides the panel and restores time before sending its follow-up input to
	/// the scene.
	/// </summary>
	public void close_touch(){
		closeTutorialPanel();
		CSceneObjManage.instance.InputForceTouch();
	}
	public void close_shortDash(){
		closeTutorialPanel();
		CGameManage.instance.dashCoolingTime = 0;
		CSceneObjManage.instance.UserShortDash();
	}
	
}
