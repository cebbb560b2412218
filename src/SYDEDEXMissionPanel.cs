/*
 * Each frame, marks which of the three missions are done and writes three progress labels. These
 * compare the accumulated distance, coins and clowns with the current title's targets. Activate
 * shows the panel and replays its tween in the requested direction.
 */
using UnityEngine;

public class SYDEDEXMissionPanel : MonoBehaviour {

	public UISprite[] icons;
	public UILabel[] targetNumber;
	public UISprite[] activeTags;
	public string tweenfinishFunName;
	public TweenTransform  tween;
	// Use this for initialization
	void Awake ()
	{
		// The TweenTransform on this object replaces any tween set in the inspector.
		tween = GetComponent<TweenTransform>();
	}

	void Start () 
	{
		
	}

	// Update is called once per frame
	void Update () 
	{
		// 任务列表
		for (int i = 0; i < 3; i++)
		{
			if(CGameData.instance.CheckIsMissionIsDone(i))
			{
				activeTags[i].gameObject.SetActive(true);
			}
			else
			{
				activeTags[i].gameObject.SetActive(false);
			}

		}
		// 更新任务的进度
		CTitleData data= CGameData.instance.GetCurrentTitleData ();
		// Both sides of the distance pass through GetShowDistance, so progress and target use the
		// same display unit.
		targetNumber [0].text = CGameData.GetShowDistance(CGameData.GetProfileByType (EProfile.PF_ACC_Distance)).ToString ("0") + "/" + CGameData.GetShowDistance(data.distance);
		targetNumber [1].text = CGameData.GetProfileByType (EProfile.PF_ACC_Coins).ToString ("0") + "/" + data.gold;
		targetNumber [2].text = CGameData.GetProfileByType (EProfile.PF_ACC_Clowns).ToString ("0") + "/" + data.clown;
	}

	public void Activate(bool isActive)
	{
		// The object is shown even when isActive is false, so the tween can play in reverse.
		gameObject.SetActive(true );

		if(tween != null)
		{
			// Resetting first makes the tween start from its beginning instead of from where it
			// last stopped.
			tween.Reset();
			tween.Play(isActive);
		}
	}

	void OnActivate()
	{

	}

}
