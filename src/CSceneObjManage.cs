/*
 * Runs the scrolling play field around a role whose mount is held near a fixed x, so the world
 * moves past it instead. Each frame in the running or launch state, UpdateSceneItem turns the
 * role's speed into distance, moves every object in _itemList left by that amount and creates a
 * new level chunk from the level data once the distance nears _chunkEndDistance. Chunk items are
 * placed over later frames by a coroutine as they come within mObjDistanceBuffer, and event chunks
 * spawn a ladder instead. Colliders on the items report to SceneItemTiggerEvent, which handles
 * gold, deaths, mounts, skills and challenge triggers. A round runs InitGame, then the cannon's
 * "launch" frame event (LaunchRole), then the tween callback CannoFinish, which sets the running
 * state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class CSceneObjManage : MonoBehaviour
{
	/// <summary>
	/// Set in Awake. A later instance only logs an error, so _instance keeps pointing at the first
	/// one.
	/// </summary>
	private static CSceneObjManage _instance = null;
	public static CSceneObjManage instance{get{return _instance;}}
	public delegate void OnBonusScore(int score);
	public OnBonusScore onBounsScore;
	
	public TextAsset mLevelXML;
	public CLevelInfoLoad levelManage;
	/// <summary>
	/// Read through levelManage on every access, so levelManage must be assigned before InitGame or
	/// the first running frame.
	/// </summary>
	private CDLevelData _LevelData{get{return levelManage._LevelData;}}

	public CSceneItem[] siTemplate;
	public CSMount[] _mountTemplate;
	public CSSLadder ladderTemplate;
	public CSRole mRole;
	public Transform _fixedLayer;
	/// <summary>
	/// Look-ahead distance in world units. Chunk items, chunk creation and tombstones are all
	/// produced this far ahead of the role.
	/// </summary>
	public float mObjDistanceBuffer;
	/// <summary>
	/// Holds the ladders created for event chunks. It is emptied by ClearGame, by the next event
	/// chunk, and one entry at a time through OnDestroySpecial.
	/// </summary>
	private List<CSSpecialObj> _specialObjList;	
	public List<GameObject> itemList{get{return _itemList;}}
	private List<GameObject> _itemList = new List<GameObject>();
	/// <summary>
	/// Filled in Start from siTemplate, keyed by item type. Dictionary.Add throws if two templates
	/// share a type.
	/// </summary>
	public Dictionary<SceneItemType, GameObject> mSceneItemTemplate = new Dictionary<SceneItemType, GameObject>();
	public Dictionary<EMountType, CSMount> mMountTemplate = new Dictionary<EMountType, CSMount>();
	[SerializeField]
	CSSpecialObj[] _specialObjs;
	public float viewFollowVelocity = 2;
	
	/// <summary>
	/// _clownSpaceTime is counted down by the per-frame scroll amount, so these bounds are
	/// distances in world units rather than seconds.
	/// </summary>
	public float clownSpaceTimeMin = 1;
	public float clownSpaceTimeMax = 2;
	public float clownGenerateOdds = 0.5f;
	
	public CEAcquireMount mAcquireMount;
	
	public Uni2DSprite mBoomEffect;
	public Animation mGetSkillEffect;
	public GameObject mLightCrossEffect;
	public GameObject cannoEffect;
	public Transform cannoEffectPoint;
		
	public Uni2DSprite mCannon;
    public Vector2 cannonTargetPoint;
	public float cannonJettingTime;
	public AudioClip cannonAduioClip;
	
	public CUTombstone tombstoneTmp;
	
	public GameObject effectObjDestroy;
	
	public AudioClip dashAduioClip;
	
	public AudioClip reviveSound;
	public AudioClip changeMountSound;
	
 	public AudioClip shortDashClip;
	
	/// <summary>
	/// Scrolled items whose world x reaches this value or less are destroyed in UpdateSceneItem.
	/// </summary>
	public const float outDistance = -20;
	/// <summary>
	/// Distance at which the current chunk ends. The next chunk is created once the distance passes
	/// this value minus mObjDistanceBuffer.
	/// </summary>
	private float _chunkEndDistance = 0;
	/// <summary>
	/// Seconds left of a ladder event. While it is positive no chunk is created, and when it falls
	/// below zero the chunk end is moved to the current distance plus the buffer.
	/// </summary>
	private float _eventTime = 0;
		
	public float roleAccelerated = 0;
	private float _clownSpaceTime;
	private string mark_Level = string.Empty;
	
	/// <summary>
	/// Set to the mount's TransformTime by ChangeMount and counted down with real time, so it runs
	/// even while game time is paused. While it is positive, Update skips scrolling.
	/// </summary>
	private float mPauseTimeRemaining = 0;
	
	public float shortdash_Time=0.5f;
	public float shortdash_dis=5;
	
	public bool disableControl = false;
	/// <summary>
	/// Set to 1 by RoleRevival. When it runs out, Update revives the role on a rocket.
	/// </summary>
	private float _revivalTime = 0;
	
	/// <summary>
	/// Last mount handed out by a random mount item. It is left out of the next random pick.
	/// </summary>
	private EMountType mark_Mount;
	/// <summary>
	/// True when the last created chunk was an event chunk. CreateChunk uses it to re-pick instead
	/// of creating two event chunks in a row.
	/// </summary>
	private bool mark_FlyCutter;
	
	void Awake()
	{
		if(_instance != null && _instance != this)
		{
			Debug.LogError("Multiple instances of CGameManage existence!!!");
			return;
		}
		_instance = this;
		_specialObjList = new List<CSSpecialObj>();
	}
	

	void Start ()
	{
		// Captured before anything moves. The mount is pulled back to this x each frame, and
		// revival and the cannon effects use it.
		roleInitPos = mRole.transform.position;
		foreach(CSceneItem si in siTemplate)
		{
			mSceneItemTemplate.Add(si.itemType, si.gameObject);
		}
		foreach(CSMount m in _mountTemplate)
		{
			mMountTemplate.Add(m.mountType, m);
		}
	}
	
	/// <summary>
	/// Set as the cannon clone's frame-event handler in InitGame, and only the frame tagged
	/// "launch" acts. It gives the role the default mount without the transform pause and tweens
	/// the mount to cannonTargetPoint, with control disabled until CannoFinish.
	/// </summary>
	void LaunchRole(Uni2DAnimationFrameEvent a_rAnimationFrameEvent)
	{
		if(a_rAnimationFrameEvent.frame.frameInfos.stringInfo == "launch")
		{
			CMusicManage.PlayOneShot(cannonAduioClip);
			disableControl = true;
			mRole.gameObject.SetActive(true);
			ChangeMount(CGameManage.instance.defaultMount, false);
			if(cannoEffect != null)
			{
				GameObject _cannoEffect = Instantiate(cannoEffect) as GameObject;
				_cannoEffect.transform.position = cannoEffectPoint.position;
				// Parented to the cannon sprite, so the effect scrolls with the cannon clone,
				// which is in _itemList.
				_cannoEffect.transform.parent = a_rAnimationFrameEvent.spriteAnimation.Sprite.transform;
			}
			TweenPosition tp = mRole.Mount.gameObject.AddComponent<TweenPosition>();
			tp.from = mRole.Mount.transform.localPosition;
			tp.to = new Vector3(cannonTargetPoint.x , cannonTargetPoint.y, mRole.Mount.transform.localPosition.z);
			tp.duration = cannonJettingTime;
			tp.method = UITweener.Method.EaseOut;
			tp.Play(true);
			// The string callback must match the CannoFinish method name on this object.
			tp.eventReceiver = gameObject;
            tp.callWhenFinished = "CannoFinish";
		}
	}
	
	public void UserShortDash()
	{
		// CGameManage.UserShortDash is evaluated first, so it runs even when the role has no
		// mount.
		if(CGameManage.instance.UserShortDash() && mRole.Mount != null)
		{
			CMusicManage.PlayOneShot(shortDashClip);
	        // Tweens the mount 5 units forward and 0.35 up by default. The lerp in UpdateSceneItem
	        // then pulls the mount back, turning the offset into extra scrolling.
	        TweenPosition tp = TweenPosition.Begin(mRole.Mount.gameObject,shortdash_Time,mRole.Mount.transform.localPosition + new Vector3(shortdash_dis,0.35f,0));
	        tp.eventReceiver = gameObject;
	        tp.callWhenFinished = "MountVelocityZero";
	        GameObject go = (GameObject)Instantiate(CSceneEffectManage.instance.effect_shortDash);
	        go.transform.position = mRole.transform.position + new Vector3(0,-0.3f,-5);
		}
	}
	
	/// <summary>
	/// Tween callback after a short dash; clears any rigidbody velocity left on the mount.
	/// </summary>
	void MountVelocityZero()
	{
		if(mRole.Mount != null)
		{
			mRole.Mount.rigidbody.velocity = Vector3.zero;
		}
	}
	
	/// <summary>
	/// Ends the cannon launch: control returns, the mount gets a small upward push and the running
	/// state starts Update's main branch.
	/// </summary>
	void CannoFinish()
	{
		disableControl = false;
		if(mRole.Mount.rigidbody != null)
		{
			mRole.Mount.rigidbody.AddForce(0,10f,0);
		}
		CGameManage.instance.gameState =EPlayState.PS_Running;
	}
	
	/// <summary>
	/// Resets the field without touching the level node counters. StopCoroutine with a string only
	/// stops coroutines started by name, which is how CreateChunk starts CreateObjectForChunk.
	/// </summary>
	public void ClearGame()
	{
        StopCoroutine("CreateObjectForChunk");
		CGameManage.instance.gameState = EPlayState.PS_Wait;
		for(int n=0;n<_itemList.Count;n++)
		{
			Destroy(_itemList[n]);
		}
		_itemList.Clear();

		for(int n=0; n<_specialObjList.Count;n++)
		{
			Destroy(_specialObjList[n].gameObject);
		}
		_specialObjList.Clear();
		mRole.Init();
		mRole.gameObject.SetActive(false);
	}
	
    private Vector3 roleInitPos;
	public void InitGame()
	{
		// Must run before GameStart, because ClearGame forces the state to PS_Wait.
		ClearGame();
		CGameManage.instance.GameStart();
		if(CSceneBackground.instance != null)
		{
			CSceneBackground.instance.Init();
		}
		// With the chunk end at 0, the first running frame creates a chunk at once, since any
		// distance above minus the buffer passes the check.
		_chunkEndDistance = 0;
		_tombstoneNextIndex = 0;
		Uni2DSprite cannon = Instantiate(mCannon) as Uni2DSprite;
		cannon.gameObject.SetActive(true);
		cannon.transform.parent = mCannon.transform.parent;
		// Kept in _itemList so the cannon scrolls off and is destroyed like any other item.
		_itemList.Add(cannon.gameObject);
		cannon.spriteAnimation.onAnimationFrameEvent = LaunchRole;
		Debug.Log(_LevelData.nodes.Count + "xxxx" + _LevelData.hoorayChunks.Count);
        mRole.transform.position = roleInitPos;
		mRole.SetSkin(CGameManage.instance.clothingIndex);
		mRole.basicVelocity = _LevelData.nodes[CGameManage.instance.levelNodeIndex].velocityAddition;
		if(_currentTombstone != null)
		{
			_currentTombstone.gameObject.SetActive(false);
		}
	}

	
	void Update ()
	{
		switch(CGameManage.instance.gameState)
		{
		case EPlayState.PS_Running:
			// The reset only fires when the timer goes negative, not on an exact zero. Example:
			// 0.01 left minus a 0.016 frame gives -0.006, so the chunk end becomes distance plus
			// buffer and the next chunk starts right after.
			if(_eventTime > 0)
			{
				_eventTime -= Time.deltaTime;
			}
			if(_eventTime < 0)
			{
				_eventTime = 0;
				_chunkEndDistance = CGameManage.instance.distance + mObjDistanceBuffer;
			}
			// This return also skips the revival countdown below for the rest of the transform
			// pause.
			if(mPauseTimeRemaining > 0)
			{
				mPauseTimeRemaining -= CGameManage.realDelTime;
				return;
			}
			else
			{
				// After the pause countdown ends, paused game time is resumed and the mount,
				// disabled by ChangeMount, is enabled again.
				if(CGameManage.IsPause == true)
				{
					CGameManage.RecoverTime();
					mRole.Mount.EnableMount(true);
				}
			}
			if(mRole.gameObject.activeSelf == true)
				UpdateSceneItem(Time.deltaTime);
			break;
		
		// During the launch the field scrolls, but the event timer and the transform pause are not
		// processed.
		case EPlayState.PS_Launch:
			if(mRole.gameObject.activeSelf == true)
				UpdateSceneItem(Time.deltaTime);
			break;
		
		case EPlayState.PS_Over:
		case EPlayState.PS_Wait:
			// Before and after a round only the background moves, at a fixed 2 units per second.
			if(CSceneBackground.instance != null)
			{
				CSceneBackground.instance.UpdateBG(2 * Time.deltaTime);
			}
		break;
		}
		// Counted in every state. Revival puts the role on a rocket without the transform pause,
		// at the start x and height 0.
		if(_revivalTime > 0)
		{
			_revivalTime -= Time.deltaTime;
			if(_revivalTime <= 0)
			{
				_revivalTime = 0;
				_currentTombstone.gameObject.SetActive(false);
				mRole.Revival();
				ChangeMount(EMountType.EMT_Rocket, false);
				if(mRole.Mount != null)
				{
					mRole.Mount.transform.position = new Vector3(roleInitPos.x, 0,roleInitPos.z);
				}
			}
		}
		
	}

	/// <summary>
	/// Scrolls everything by one frame of travel. Example: roleAccelerated 0.5, onceDistance 4 and
	/// basicVelocity 6 give 8. Clamped to [1, velocityMax 10] it stays 8, and with scale 1 and a
	/// 0.02 s frame reduceX is 0.16.
	/// </summary>
	void UpdateSceneItem(float deltime)
	{	
		float velocity = Mathf.Clamp( roleAccelerated * CGameManage.instance.onceDistance + mRole.basicVelocity , 1 , _LevelData.nodes[CGameManage.instance.levelNodeIndex].velocityMax);
		velocity *= mRole.mVelocityScale;
		
		float reduceX =  deltime * velocity;
		float dis = CGameManage.instance.AddDistance(reduceX);
		
		Vector3 targetPos = new Vector3(roleInitPos.x  , mRole.Mount.transform.localPosition.y , mRole.Mount.transform.localPosition.z);
		float localX =mRole.Mount.transform.localPosition.x;
		// Pulls the mount back toward its start x. Example: at x 5 with viewFollowVelocity 2 and a
		// 0.02 s frame it moves to 4.8, and those 0.2 units are added to reduceX. The extra is
		// added after AddDistance, so it scrolls the world but is not counted as distance.
		mRole.Mount.transform.localPosition = Vector3.Lerp(mRole.Mount.transform.localPosition, targetPos, viewFollowVelocity * deltime);
		reduceX += localX- mRole.Mount.transform.localPosition.x; 
		// Special objects are rolled once per district of so.distance. Example: with so.distance
		// 50 and dis 230 the district is 4. districtMax <= 0 means no upper limit. The roll takes
		// an integer 0..99, so rota 0.3 passes on 0..29, a 30% chance.
		if(CGameManage.instance.isChalenge == false)
		{
			for(int n=0; n < _specialObjs.Length; n++)
			{
				CSSpecialObj so = _specialObjs[n];
				int curDistrict = (int)(dis/so.distance);

				if(so.districtMax <= 0 || (curDistrict <= so.districtMax))
				{
					if(curDistrict != so.lastDistrict && curDistrict >= so.districtMin)
					{
						// Stored on the template in _specialObjs, so the district counts as used
						// even when the fly-dog check below skips the spawn.
						so.lastDistrict = curDistrict;
						if((Random.Range(0,100)) < ((100) * so.rota))
						{
							// Fly dogs are skipped when the node's chunk count is about to run out
							// or during hooray chunks (levelNodeCount -1).
							if((CGameManage.instance.levelNodeCount + 1 >= _LevelData.nodes[CGameManage.instance.levelNodeIndex].extractCount || CGameManage.instance.levelNodeCount == -1) && so as CSSFlyDog != null)
								continue;
							CreateSpecialObj(so);
						}
					}
				}
			}
		}
		
		// Walks backwards so RemoveAt does not skip entries. Destroy is deferred, so a destroyed
		// item is removed here on a later frame, once it compares equal to null.
		for(int n=_itemList.Count - 1; n >= 0; n--)
		{
			GameObject go= _itemList[n];
			if(_itemList[n] != null){
				go.transform.position = go.transform.position + new Vector3(-reduceX , 0, 0);
				if(go.transform.position.x <= outDistance)
				{
					Destroy(go);
				}
			}else{
				_itemList.RemoveAt(n);
				Debug.LogWarning("item is null!");
			}
		}
		if(dis > _chunkEndDistance - mObjDistanceBuffer && _eventTime <= 0)
		{
			CreateChunk();
		}
		if(CSceneBackground.instance != null)
		{
			CSceneBackground.instance.UpdateBG(reduceX);
		}
		// Each time the countdown passes zero it restarts, and a clown is spawned with probability
		// clownGenerateOdds, as type 0 or 1.
		_clownSpaceTime -= reduceX;
		if(_clownSpaceTime < 0 )
		{
			_clownSpaceTime = Random.Range(clownSpaceTimeMin, clownSpaceTimeMax);
			if(Random.Range(0,1.0f) <= clownGenerateOdds ){
				GameObject item_GO = Instantiate(mSceneItemTemplate[SceneItemType.SIT_Scene_clown]) as GameObject;
	 			CSClown _clown = item_GO.GetComponent<CSClown>();
				_clown.clownType = Random.Range(0,2);
				if(_clown != null)
				{
					_clown.triggerEvent = SceneItemTiggerEvent;
					_itemList.Add(_clown.gameObject);
				}
			}
		}
		CheckAndCreatetTombstone();
	}
	
	void UpdateSceneItemPos(float localDis)
	{
		foreach(GameObject go in _itemList)
		{
			go.transform.Translate(-localDis, 0, 0);
		}
	}
	
	private int _tombstoneNextIndex;
	private CUTombstone _currentTombstone;
	/// <summary>
	/// Only the next index is checked, so death points are used in array order and at most one
	/// tombstone is created per frame. Example: death point 500, buffer 30, distance 471 places the
	/// tombstone at x 29 and height -3.2.
	/// </summary>
	void CheckAndCreatetTombstone()
	{
		if(_tombstoneNextIndex < CGameManage.instance.deathPoint.Length)
		{
			if(CGameManage.instance.deathPoint[_tombstoneNextIndex] - mObjDistanceBuffer < CGameManage.instance.distance)
			{
				CUTombstone tombstone = Instantiate(tombstoneTmp) as CUTombstone;
				tombstone.transform.parent = transform;
				tombstone.transform.position = new Vector3(CGameManage.instance.deathPoint[_tombstoneNextIndex] - CGameManage.instance.distance, -3.2f, 1);
				_itemList.Add(tombstone.gameObject);
				_tombstoneNextIndex++;
			}
		}
	}
	
	/// <summary>
	/// Picks the next chunk and extends _chunkEndDistance through CreateChunk(chunk).
	/// </summary>
	void CreateChunk()
	{			
		CDLevelChunk chunk = null;
		// levelNodeCount counts chunks in the current node. When it reaches extractCount, a roll
		// against the old node's hoorayProbability sets it to -1 (hooray) or 0, and the node
		// advances. Past the last node, the index moves back to Count-2, so play alternates
		// between the last two nodes.
		CGameManage.instance.levelNodeCount ++;
		if(CGameManage.instance.levelNodeCount >=(_LevelData.nodes[CGameManage.instance.levelNodeIndex].extractCount))
		{
			bool isHooray = Random.Range(0f,1.0f) < _LevelData.nodes[CGameManage.instance.levelNodeIndex].hoorayProbability;
			CGameManage.instance.levelNodeCount =isHooray ?  -1 : 0;
			if(CGameManage.instance.levelNodeIndex >= _LevelData.nodes.Count - 1)
			{
				CGameManage.instance.levelNodeIndex =_LevelData.nodes.Count - 2;
			}else{
				CGameManage.instance.levelNodeIndex ++;
			}
		}

		if(CGameManage.instance.levelNodeCount == -1)//Hooray Time~~~
		{
			// With no hooray chunks, no chunk is made, and the next call raises the count from -1
			// to 0. The background switch is offset to where the chunk begins, ahead of the role.
			if(_LevelData.hoorayChunks.Count != 0)
			{
				int index = Random.Range(0, _LevelData.hoorayChunks.Count);
				chunk = _LevelData.hoorayChunks[index];
				if(CSceneBackground.instance != null)
				{
					CSceneBackground.instance.SwitchBG(_chunkEndDistance - CGameManage.instance.distance);
				}
			}
		}else{
			EChunkType type = EChunkType.Object;
			// Tries a coin chunk with probability extractCoinRatio, and falls back to
			// GetNoTypeRandomChunk when that fails or returns null.
			if(Random.Range(0f,1.0f) < _LevelData.nodes[CGameManage.instance.levelNodeIndex].extractCoinRatio)
			{
				type = EChunkType.Coin;
				chunk = _LevelData.nodes[CGameManage.instance.levelNodeIndex].GetRandomChunk(type);
			}
			if(chunk == null)
			{
				chunk = _LevelData.nodes[CGameManage.instance.levelNodeIndex].GetNoTypeRandomChunk(EChunkType.Coin);
				if(chunk.type == EChunkType.Challenge)
				{
					Debug.Log(chunk.name + "...................." + mark_Level);
					// Challenge chunks are compared by name with the last challenge chunk, and a
					// different one is asked for if they match.
					if(chunk.name == mark_Level)
					{
						chunk = _LevelData.nodes[CGameManage.instance.levelNodeIndex].GetOtherChallengeChunk(chunk);
					}
					mark_Level = chunk.name;
					Debug.Log(chunk.name + "...................." + mark_Level);
				}
				else if(chunk.type == EChunkType.Event && mark_FlyCutter)
				{
					chunk = _LevelData.nodes[CGameManage.instance.levelNodeIndex].GetNoTypeRandomChunk(EChunkType.Event);
				}
			}
		}

		if(chunk != null)
		{
			// Only updated when a chunk is actually created.
			mark_FlyCutter = (chunk.type == EChunkType.Event);
			CreateChunk(chunk);
		}
					
	}
	
	/// <summary>
	/// Set as a ladder's destroyThis callback so the list entry goes away with the object.
	/// </summary>
	void OnDestroySpecial(CSSpecialObj obj)
	{
		_specialObjList.Remove(obj);
		Destroy(obj.gameObject);
	}
	
	void CreateChunk(CDLevelChunk chunk)
	{
		// Event chunks clear the other special objects and replace item spawning with a ladder
		// lasting ladderTime seconds.
		if(chunk.type == EChunkType.Event)
		{
			for(int n=0; n<_specialObjList.Count;n++)
			{
				Destroy(_specialObjList[n].gameObject);
			}
			_specialObjList.Clear();

			CSSLadder ladder = Instantiate(ladderTemplate) as CSSLadder;

			ladder.transform.parent = _fixedLayer;
			ladder.role = mRole;
			float ladderTime = ladder.InitLadder(chunk.ladderNode);
			_eventTime = ladderTime;
			
			Debug.Log(mRole.GetVelocity() + "---" + _LevelData.nodes[CGameManage.instance.levelNodeIndex].velocityAddition);
			// Reserves the ladder's run length. Example: velocity 8, velocityAddition 1.2 and
			// ladderTime 5 extend the chunk end by 48.
			_chunkEndDistance += mRole.GetVelocity() *  _LevelData.nodes[CGameManage.instance.levelNodeIndex].velocityAddition * ladderTime;
			ladder.destroyThis = OnDestroySpecial;
			_specialObjList.Add(ladder);
		}else{
			_chunkEndDistance += chunk.param;
			// Started by name so ClearGame can stop it with StopCoroutine("CreateObjectForChunk").
			StartCoroutine("CreateObjectForChunk", chunk);
		}
	}
	
	/// <summary>
	/// Places one chunk's items over several frames, in list order, and waits on the current item
	/// until it comes within the buffer. Chunk start is _chunkEndDistance - chunk.param. Example:
	/// start 100, distance 110, buffer 30, item x 35 gives offset 40 and x 25, which is under 30,
	/// so the item is placed at 25.
	/// </summary>
	IEnumerator CreateObjectForChunk(CDLevelChunk chunk)
	{
	
		List<CDLeveItem> items = chunk.items;
		int index = 0;
		while(true)
		{
			if(CGameManage.instance.gameState == EPlayState.PS_Over)
			{
				// Ends early when the round is over, leaving the rest of the chunk unplaced.
				yield break;
			}
			CDLeveItem item = items[index];
			Vector3 itemPos = item.position.vecotr3();
			float offset = (CGameManage.instance.distance + mObjDistanceBuffer) - (_chunkEndDistance - chunk.param);
			itemPos.x -= offset - mObjDistanceBuffer;
			if(itemPos.x < mObjDistanceBuffer)
			{
				index ++;
				CSceneItem si = CreateSceneItem(item);
				if(si != null)
				{
					si.transform.localPosition = itemPos;
					_itemList.Add(si.gameObject);
				}
				if(index >= items.Count)
				{
					yield break;
				}
			}else{
				// Yielding a plain number waits one frame before checking again.
				yield return 2;
			}
		}

	}
	
	/// <summary>
	/// Clones the template for the item's type and applies the level data's position, rotation and
	/// scale under this object. A template without CSceneItem is destroyed and null is returned. A
	/// type missing from mSceneItemTemplate makes the dictionary indexer throw.
	/// </summary>
	CSceneItem CreateSceneItem(CDLeveItem item)
	{
		GameObject go = Instantiate(mSceneItemTemplate[item.type]) as GameObject;
		CSceneItem si = go.GetComponent<CSceneItem>();
		if(si != null)
		{
			go.transform.parent = transform;
			Vector3 pos = item.position.vecotr3();
			pos.x+= mObjDistanceBuffer;
			go.transform.localPosition = pos;
			go.transform.localRotation = item.rotation.quaternion;
			go.transform.localScale = item.scale.vecotr3();
			si.triggerEvent = SceneItemTiggerEvent;
		}else{
			Destroy(go);
		}
		return si;
	}
	
	/// <summary>
	/// The copy goes under _fixedLayer, which is not in _itemList, so the scroll loop does not move
	/// it.
	/// </summary>
	void CreateSpecialObj(CSSpecialObj so)
	{
		CSSpecialObj _so = Instantiate(so) as CSSpecialObj;
		_so.transform.parent = _fixedLayer;
		_so.role = mRole;
	}
			
	void BounsScore(int score)
	{
		if(onBounsScore != null)
		{
			onBounsScore(score);
		}
	}

	/// <summary>
	/// A distance of 0 means every non-gold scene item. Otherwise only items within that 3D
	/// distance of the role are removed. They are gathered into a separate list first because
	/// RemoveSceneItem changes _itemList. The acquire effect plays at the role in either case.
	/// </summary>
	public void DestroyBarrier(float distance = 0)
	{
		List<GameObject> barriers = new List<GameObject>();
		for(int n=0; n < _itemList.Count; n++)
		{
			if(_itemList[n] == null)
			{
				continue;
			}
			if(distance != 0)
			{
				if(Vector3.Distance(mRole.transform.position , _itemList[n].transform.position) > distance)
				{
					continue;
				}
			}
			CSceneItem si = _itemList[n].GetComponent<CSceneItem>();
			if(si != null && si.itemType != SceneItemType.SIT_Gold && si.itemType != SceneItemType.SIT_Gold_Big)
			{
				barriers.Add(si.gameObject);
			}
		}
		for(int n=0; n < barriers.Count; n++)
		{
			RemoveSceneItem(barriers[n]);
		}
		barriers.Clear();
		GameObject go = (GameObject)Instantiate(mAcquireMount.mEffect);
        go.transform.position = mRole.transform.position;
	}
	
	/// <summary>
	/// The destroy effect is added to _itemList so it scrolls away with the field.
	/// </summary>
	public void RemoveSceneItem(GameObject obj)
	{
		GameObject go = (GameObject)Instantiate(effectObjDestroy);
		go.transform.position= obj.transform.position + new Vector3(0 , 0, -2);
		_itemList.Add(go);
		_itemList.Remove(obj);
		Destroy(obj);
	}
	
	/// <summary>
	/// Acts only while running and only for a collider carrying CSRole. The item is marked invalid
	/// before any effect or reward is applied.
	/// </summary>
	public void SceneItemTiggerEvent(CSceneItem item , Collider other)
	{
		CSRole role = other.GetComponent<CSRole>();
		if(CGameManage.instance.gameState == EPlayState.PS_Running && role != null)
		{
			item.isValid = false;
			if(item.sound != null)
			{
				CMusicManage.PlayOneShot(item.sound);
			}
			if(item.effect != null)
			{
				GameObject effect_GO = (GameObject)Instantiate(item.effect);
				
				switch(item.effectType)
				{
				case ESceneItemEffectType.ET_FullScreen:
					effect_GO.transform.parent = CSceneEffectManage.instance.fullEffectTransform;
					effect_GO.transform.localPosition = Vector3.zero;
					break;
					
				case ESceneItemEffectType.ET_FollowSelf:
					effect_GO.transform.position = item.transform.position + new Vector3(0 , 0, -2);
					// Only this effect type joins _itemList and scrolls with the field. The others
					// stay fixed, follow the role or use the full-screen layer.
					_itemList.Add(effect_GO);
					break;
					
				case ESceneItemEffectType.ET_FollowRole:
					effect_GO.transform.parent = mRole.transform;
                    effect_GO.transform.position = mRole.transform.position + new Vector3(0 , 0, -2);
					break;
				
				case ESceneItemEffectType.ET_WorldRole:
					effect_GO.transform.position = mRole.transform.position + new Vector3(0 , 0, -2);
					break;
					
				case ESceneItemEffectType.ET_WorldItem:
					effect_GO.transform.position = item.transform.position + new Vector3(0 , 0, -2);
					break;
				}
			}
			switch(item.itemType)
			{
				case SceneItemType.SIT_Gold:
					AddGold(1);
					break;
				case SceneItemType.SIT_Gold_Big:
					AddGold(10);
					break;
				 
				case SceneItemType.SIT_FireCircle:
				{
					Debug.Log("SIT_FireCircle" + item.itemType);
					CGameManage.instance.crashFireRing ++;
					BounsScore(1000);
				}
				break;
				
				case SceneItemType.SIT_FireCircle_Border:
				{
					Umeng.Analytics.Event("over_death","FireCircle");
					RocketDestroy(RoleDeathType.RDT_Burn, item.gameObject);
				}
				break;
				
				case SceneItemType.SIT_Scene_clown:
				{
					CGameManage.instance.crashClowns ++;
				}
				break;
				
				case SceneItemType.SIT_FireStick:
				{
					Umeng.Analytics.Event("over_death","Frisbee");
					RocketDestroy(RoleDeathType.RDT_Burn, item.gameObject);
				}
				break;
				
				case SceneItemType.SIT_FlyDog:
				case SceneItemType.SIT_Frisbee:
				case SceneItemType.SIT_Flaming:
				{
					Umeng.Analytics.Event("over_death","FlyDog");
					Debug.Log("item.itemType" + item.itemType);
					RocketDestroy(RoleDeathType.RDT_Burn, item.gameObject);
				}
				break;

				case SceneItemType.SIT_Trigger_ChallengeBegin:
				{
					CGameManage.instance.BeginChallenge();
					CSSkill[] skills = role.gameObject.GetComponents<CSSkill>();
					foreach(CSSkill skill in skills)
					{
						skill.DestrotyThis();
					}
				}
				break;
				
				case SceneItemType.SIT_Trigger_ChallengeEnd:
				{
					CGameManage.instance.EndChallenge();
				}
				break;

				case SceneItemType.SIT_Mount_Random:
				{
					EMountType mount = EMountType.EMT_Rocket;
					
					List<EMountType> validMount = new List<EMountType>();
					for(int n=0; n < CGameManage.instance.mountLevel.Length; n++)
					{
						EMountType tMount = (EMountType)(n+1);
						if(CGameManage.instance.mountLevel[n] != 0 && mark_Mount != tMount)
						{
							validMount.Add(tMount);
						}
					}				
					// With no other unlocked mount besides the last one taken, the rocket is given.
					if(validMount.Count > 0)
						mount = validMount[Random.Range(0, validMount.Count)];
					mark_Mount = mount;
					ChangeMount(mount);
				}
				break;
					
				case SceneItemType.SIT_Mount_Banana:
					ShowTutorail(item.itemType);
					CGameManage.instance.UnlockMount(0);
					ChangeMount(EMountType.EMT_Banana);
				break;
					
				case SceneItemType.SIT_Mount_Beehive:
					ShowTutorail(item.itemType);
					CGameManage.instance.UnlockMount(1);
					ChangeMount(EMountType.EMT_Beehive);
				break;
				
				case SceneItemType.SIT_Mount_PinkyBalloon:
					ShowTutorail(item.itemType);
					CGameManage.instance.UnlockMount(2);
					ChangeMount(EMountType.EMT_PinkyBalloon);
				break;

				case SceneItemType.SIT_Mount_Sliver:
					ShowTutorail(item.itemType);
					CGameManage.instance.UnlockMount(3);
					ChangeMount(EMountType.EMT_Sliver);
				break;
					
					
				case SceneItemType.SIT_SKILL_Spurt:
				{
					// Each skill pickup removes the role's existing skill of the same kind before
					// adding a new one, so picking it up again restarts the duration. skillTime
					// indexes are 0 for spurt, 1 for gold absorb, 2 for invincible and 3 for slow.
					CSSkill _spurt = role.GetComponent<CSSpurt>();
					if(_spurt != null)
					{
						_spurt.DestrotyThis();
					}
					_spurt = role.gameObject.AddComponent<CSSpurt>();
					_spurt.SetDuration(CGameManage.instance.skillTime[0]);
					GetSkill(EEffectType.Sprint, _spurt);
					CMusicManage.PlayOneShot(dashAduioClip);
				}
				break;
				
				case SceneItemType.SIT_SKILL_Slow:
				{
					CSSkill _slow = role.GetComponent<CSSlow>();
					if(_slow != null)
					{
						_slow.DestrotyThis();
					}
					_slow = role.gameObject.AddComponent<CSSlow>();
					_slow.SetDuration(CGameManage.instance.skillTime[3]);
					GetSkill(EEffectType.SlowSpeed, _slow);
				}
				break;
				
				case SceneItemType.SIT_SKILL_Invincible:
				{
					CSSkill _inv = role.GetComponent<CSInvincible>();
					if(_inv != null)
					{
						_inv.DestrotyThis();
					}
					_inv = role.gameObject.AddComponent<CSInvincible>();
					_inv.SetDuration(CGameManage.instance.skillTime[2]);
					GetSkill(EEffectType.Invincible , _inv);
				}
				break;
				
				case SceneItemType.SIT_SKILL_AbsoGold:
				{
					CSSkill _abso = role.GetComponent<CSAbsorbGold>();
					if(_abso != null)
					{
						_abso.DestrotyThis();
					}
					_abso = role.gameObject.AddComponent<CSAbsorbGold>();
					_abso.SetDuration(CGameManage.instance.skillTime[1]);
					GetSkill(EEffectType.AbsoGold , _abso);
				}
				break;
				
				case SceneItemType.SIT_Food_1:
					ShowTutorail(item.itemType);
					CGameManage.instance.AddItem((int)EItemType.ET_Food_1 , 1);
					break;
					
				case SceneItemType.SIT_Food_2:	
					ShowTutorail(item.itemType);
					CGameManage.instance.AddItem((int)EItemType.ET_Food_2 , 1);
					break;
			}
		}
	}
	

	
	/// <summary>
	/// Besides showing the panel, grants 2 seconds of invincibility, but only when the tutorial
	/// instance exists.
	/// </summary>
	void ShowTutorail(SceneItemType type)
	{
		if(CIPTutorial.instance != null)
		{
			CIPTutorial.instance.ShowTutorialPanel(type);
		CSInvincible _inv = mRole.gameObject.AddComponent<CSInvincible>();
			_inv.SetDuration(2);
		}
	}
	
	/// <summary>
	/// Hands the skill its disappear effect, then plays the pickup animation at the role.
	/// </summary>
	public void GetSkill(EEffectType type , CSSkill skill )
	{
		skill.effectdisappearTmp = CSceneEffectManage.instance.skillLose_effect;
		mGetSkillEffect.Play();
		CSceneEffectManage.instance.ShowEffect(type , skill);
		mGetSkillEffect.transform.position = mRole.transform.position + new Vector3(0, 0, -1);
	}
	
	public void AddGold(int num)
	{
		CGameManage.instance.goldNum += num;
	}

	/// <summary>
	/// CheckDestroy decides whether the hit counts. A hit on the rocket kills the role and shows
	/// one reused tombstone, which is added to _itemList only once. A hit on another mount drops
	/// the role back to the rocket and clears barriers within 10. A hit that does not count removes
	/// only the item.
	/// </summary>
	public void RocketDestroy(RoleDeathType rdt , GameObject sceneItem)
	{
		bool isDestroy = mRole.CheckDestroy(rdt);
		if(isDestroy == true)
		{
			DestroyRole();
			Debug.Log("(mRole.Mount.mountType" + mRole.Mount.mountType);
			if(mRole.Mount.mountType == EMountType.EMT_Rocket)
			{
				mRole.Death(rdt, 1);
				CGameManage.instance.RoleDeath(); 
				if(_currentTombstone == null)
				{
					_currentTombstone = Instantiate(tombstoneTmp) as CUTombstone;
					_currentTombstone.transform.parent = transform;
				}else{
					_currentTombstone.gameObject.SetActive(true);
				}
				if(_itemList.IndexOf(_currentTombstone.gameObject) == -1)
				{
					_itemList.Add(_currentTombstone.gameObject);
				}
				_currentTombstone.transform.position = mRole.transform.position;
 
				// Falls to the same height, -3.2, that CheckAndCreatetTombstone uses for death
				// points.
				_currentTombstone.Fall(new Vector3(mRole.transform.position.x, -3.2f, 1));
			}else{

				ChangeMount(EMountType.EMT_Rocket);
				DestroyBarrier(10);
			}
		}else
		{
			RemoveSceneItem(sceneItem);
		}
	}
	
	void DestroyRole()
	{
		CMusicManage.PlayOneShot(mRole.explodeSound);
		mBoomEffect.transform.position = mRole.transform.position + new Vector3(0, 0, -1.5f);
		mBoomEffect.spriteAnimation.Play(0);
	}
	
	/// <summary>
	/// The role itself comes back one second later, through _revivalTime in Update.
	/// </summary>
	public void RoleRevival()
	{
		mLightCrossEffect.SetActive(true);
		GameObject go = (GameObject)Instantiate(mLightCrossEffect);
		go.transform.position = new Vector3(roleInitPos.x , 0, -3);
		CMusicManage.PlayOneShot(reviveSound);
		CGameManage.instance.RoleRevive();
		_revivalTime = 1;
		mRole.basicVelocity = _LevelData.nodes[CGameManage.instance.levelNodeIndex].velocityAddition;
	}
	
	public void ChangeMount(EMountType type , bool isEffect = true)
	{
		// isLevel is written on the template, so it carries to every later copy of that mount. It
		// is true when mountLevel at type-1 is 2.
		if (type != EMountType.EMT_Rocket)
			mMountTemplate [type].isLevel = CGameManage.instance.mountLevel [(int)(type - 1)] == 2;
		CSMount mount = Instantiate(mMountTemplate[type]) as CSMount;
		mRole.ChangeMount(mount);
		// Every mount change gives 1 second of invincibility.
		CSInvincible inv = mRole.gameObject.AddComponent<CSInvincible>();
		inv.SetDuration(1);
		// A non-rocket mount with the effect clears barriers within 10 and starts the transform
		// pause. The mount stays disabled until Update sees mPauseTimeRemaining run out.
		if(isEffect && type != EMountType.EMT_Rocket)
		{
			DestroyBarrier(10);
			mAcquireMount.Show(type, mRole.transform , mount.TransformTime);
			mPauseTimeRemaining = mount.TransformTime;
			mRole.Mount.EnableMount(false);
			Debug.Log("start pause:" + mPauseTimeRemaining);
			CMusicManage.PlayOneShot(changeMountSound);
		}
		else
		{
			mRole.Mount.PlayFlyAnimation();
		}
		if(type == EMountType.EMT_Rocket)
		{
			CSRocket rocket = mount as CSRocket;
			if(rocket != null)
			{
				rocket.SetSkill(CGameManage.instance.missilesIndex);
			}
		}
	}
	
	/// <summary>
	/// A touch start needs the running state, but a touch end below only needs an active role, so
	/// releases are still passed on in other states.
	/// </summary>
	public void InputTouchBegin(float x , float y)
	{
		if(mRole.Mount == null || CGameManage.instance.gameState != EPlayState.PS_Running || disableControl == true)
			return;
		mRole.Mount.InputTouchBegin(x, y);
	}
	
	public void InputTouchEnd(float x , float y)
	{
		if(mRole.gameObject.activeInHierarchy==false||disableControl == true)
			return;
		if(mRole.Mount != null)
		{
			mRole.Mount.InputTouchEnd(x, y);
		}
	}
	
	/// <summary>
	/// Waits one frame, then applies the rocket's upward force directly, as a tap would.
	/// </summary>
	IEnumerator SimulationTouch()
	{
		yield return 1;
		CSRocket rocket = mRole.Mount as CSRocket;
		rocket.rigidbody.AddForce(0,rocket.mUpForce,0);
		yield break;
	}
	
	public void InputForceTouch()
	{
		StartCoroutine(SimulationTouch());
	}
	
	/// <summary>
	/// Adds a spurt without calling SetDuration and shows the sprint-start effect.
	/// </summary>
	public void StartSpurt()
	{
		CSSpurt spurt = mRole.gameObject.AddComponent<CSSpurt>();
		GetSkill(EEffectType.BeginSprint , spurt);
	}
}
