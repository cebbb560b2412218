/*
 * Holds the state of one play session as a singleton: distance, gold, crash counts, dash cooldown,
 * game state and settings copied from CGameData. InitGameData, reached through GameStart, resets
 * the counters and loads the player's profile data. AddDistance, RoleDeath, RoleRevive and
 * GameOver then move the run through its states, and GetScore combines the counters. Several
 * counters are stored shifted by CSecretKey.secretkey and are read back only through their
 * properties. Update drives the dash cooldown each frame.
 */
using UnityEngine;

public class CGameManage :  IgnoreTimeScale
{
	public const float PAUSETIME_SCALE = 1000;

	#region 全局数据

    /// <summary>
    /// Set in Awake, so it stays null until the first instance wakes; instance and realDelTime
    /// cannot be used before that.
    /// </summary>
    static CGameManage _instance = null;
	//游戏例单
	public static CGameManage instance {
		get {
			return _instance;
		}
	}

    
	//距离
	[SerializeField]
	float _distance;
    //技能时间
    public float[] skillTime;
    //当前生成关卡节点
    public int levelNodeIndex;
    public EMountType defaultMount;
    /// <summary>
    /// Filled from buddiesSelectType in InitGameData; UnlockMount raises an entry of 0 to 1 and
    /// leaves higher values alone.
    /// </summary>
    public int[] mountLevel;
    /// <summary>
    /// Reset to -1 by InitGameData at each start.
    /// </summary>
    public int levelNodeCount = 0;
    
    public bool soundOnoff;
    public bool musicOnoff;
    /// <summary>
    /// 选择的服装
    /// </summary>
    public int clothingIndex;
    public int missilesIndex;
    //短冲技能的冷却时间
    public float dashCoolingTime;
    public float dashCoolingTimeMax = 3f;
    /// <summary>
    /// A copy of the saved death distances taken in InitGameData; GameOver appends to the saved
    /// list, not to this array.
    /// </summary>
    public float[] deathPoint;

    /// <summary>
    /// 游戏步骤
    /// </summary>
    public EPlayState gameState = EPlayState.PS_Wait; //游戏到达的步骤
    [HideInInspector]
    public	bool 	isGameOver;		//游戏结束或停止标志
	//金币数量
    [HideInInspector]
    private int _goldNum;
	//小丑倒下数（生命值的个数）
    [HideInInspector]
    public int _crashClowns;
    /// <summary>
    /// Held shifted like the other counters; read and write it through crashFireRing.
    /// </summary>
    private int _crashFireRing;

	//单次运行的距离，用单次飞行的距离来调用可用技能的次数
	private float _onceDistance;

    public static int sceneWidth;//屏幕实际大小
    public static int sceneHeight;
    #endregion

    #region 属性集合
    //距离
    public float distance
    {
        // The backing field holds the true value minus CSecretKey.secretkey and the getter adds it
        // back, so a set followed by a get returns the same number; code that reads _distance,
        // _goldNum, _crashClowns or _crashFireRing directly sees the shifted value.
        get { return _distance+CSecretKey.secretkey; }
        set { _distance = value - CSecretKey.secretkey; }
    }
    public int goldNum
	{
        get { return _goldNum + CSecretKey.secretkey; }
        set { _goldNum = value - CSecretKey.secretkey; }
    }
    public int crashClowns
    {
        get { return _crashClowns + CSecretKey.secretkey; }
        set { _crashClowns = value - CSecretKey.secretkey; }
    }
    public int crashFireRing
    {
        get { return _crashFireRing + CSecretKey.secretkey; }
        set { _crashFireRing = value - CSecretKey.secretkey; }
    }
    /// <summary>
    /// Unlike distance, this is held unshifted and counts only since the last start or revive.
    /// </summary>
    public float onceDistance
	{
		get{ return _onceDistance; }
        set { _onceDistance = value; } 
	}

    [SerializeField]
    bool _isChallenge;//是否处于点击进入Challenge状态
    // 游戏暂停标志
    public bool isPause
    {
        // Tied to gameState only, separate from the static IsPause, which reads Time.timeScale.
        get { return gameState == EPlayState.PS_Pause; }
    }
    // 挑战的标志
    public bool isChalenge
    {
        get { return _isChallenge;}
    }

	#endregion

    #region 板块函数

    void Awake()
    {
        // Make sure there is at most one instance of this class
		if ( _instance != null && _instance != this ) {	
			Debug.LogError("Multiple instances of CGameManage existence!!!");
			return;
		}
		_instance = this;

        // Captured once at wake, so later resolution changes are not seen here.
        sceneWidth = Screen.width;
        sceneHeight = Screen.height;
    }
    #endregion


	#region 一般函数
    public void BeginChallenge()
    {
        _isChallenge = true;
    }
    public void EndChallenge()
    {
        _isChallenge = false;
    }

    public void InitGameData()
    {
        distance = 0;
        _onceDistance = 0;
        goldNum = 0;
        crashClowns = 0;
        crashFireRing = 0;
        // The launch count is read before it is incremented below, so the very first launch starts
        // at level node 0 and every later one starts at node 1.
        if (CGameData.GetProfileByType(EProfile.PF_ACC_LaunchingCount) == 0)
            levelNodeIndex = 0;
        else
            levelNodeIndex = 1;
        levelNodeCount = -1;
        
        gameState = EPlayState.PS_Launch;
        _isChallenge = false;
        dashCoolingTime = dashCoolingTimeMax;

        if (CGameData.instance != null)//由于某些原因该对象未初始化就进入运行期，但实际发布时是永远存在的
        {
            CGameData.instance.UpdateProfile(EProfile.PF_ACC_LaunchingCount, 1);
            
            deathPoint = CGameData.instance.userData.deathPoint.ToArray();
            // The enum value is one above the saved selection; for example, selectBuddie 0 gives
            // EMountType value 1.
            defaultMount = (EMountType)(CGameData.instance.userData.selectBuddie + 1);
            clothingIndex = CGameData.instance.userData.GetIndexForClothing();
            missilesIndex = CGameData.instance.userData.GetIndexForMissiles();
            

            // skillTime and mountLevel are filled, not resized, so they must already be at least
            // as long as upgradeItemDatas and buddiesSelectType.
            for (int index = 0; index < CGameData.instance.upgradeItemDatas.Length; index++)
            {
                skillTime[index] = CGameData.instance.GetUgradeItemTime(index);
            }

            for (int i = 0; i < CGameData.instance.userData.buddiesSelectType.Length; i++)
            {
                mountLevel[i] = CGameData.instance.userData.buddiesSelectType[i];
            }

            soundOnoff = CGameData.instance.userData.soundOnoff;
            musicOnoff = CGameData.instance.userData.musicOnoff;
        }
    }


    /// <summary>
    /// 增加距离
    /// </summary>
    /// <param name="delta"></param>
    public float AddDistance(float delta)
    {
        // Both totals grow by the same delta, but onceDistance is reset on revive while distance
        // keeps growing for the whole run.
        _onceDistance += delta;
		distance += delta;
        return distance;
    }

    public int GetScore()
    {
        // For example, with GetScoreScale 0.5, distance 500, 20 gold and 1 fire ring, the score is
        // (500 + 200 + 1000) × 1.5 = 2550, truncated to int.
        float scale = 1 + CGameData.instance.GetScoreScale();
		return (int)((distance + goldNum * 10f + crashFireRing * 1000) * scale);
    }

    void Update()
    {
        UpdateRealTimeDelta();
        // The cooldown counts down only while running, using scaled Time.deltaTime, and is clamped
        // at 0 so UserShortDash sees exactly 0 when the dash is ready.
        if (gameState == EPlayState.PS_Running)
            if(dashCoolingTime>0)
        {
            dashCoolingTime -= Time.deltaTime;
            if (dashCoolingTime < 0)
                dashCoolingTime = 0;
        }
    }



    #endregion

    #region 静态方法集合
    //暂停，恢复时间
    public static void PauseTime()
    {
        // This slows time rather than stopping it, and IsPause checks for this exact value.
        Time.timeScale = 0.001f;
    }
    public static void RecoverTime()
    {
        Time.timeScale = 1;
    }
    //是否处于暂停状态
    public static bool IsPause
    {
        get { return Time.timeScale == 0.001f; }
    }
    /// <summary>
    /// 当时间暂停时deltaTime为0，故不可用其来进行匀速数据的加减
    /// 该方法可直接用来代替计算每帧时间
    /// </summary>
    public static float realDelTime
    {
        get { return _instance.realTimeDelta; }
    }
    #endregion

    #region 用户使用方法集合
    /// <summary>
    ///     用于人物死亡时被调用
    /// 
    /// </summary>
    public void RoleDeath()
    {
		// Only the state and the death counter change; run data is kept so that RoleRevive can
		// continue the run.
		gameState = EPlayState.PS_Death;
        if (CGameData.instance != null)
        {
            CGameData.instance.UpdateProfile(EProfile.PF_ACC_DeathCount, 1);
        }
    }


    /// <summary>
    /// 复活后游戏状态
    /// </summary>
    public void RoleRevive()
    {
        gameState = EPlayState.PS_Running;
        _onceDistance = 0;//复活后技能应从新开始计数
        if (CGameData.instance != null)
        {
            CGameData.instance.UpdateProfile(EProfile.PF_ACC_RevivalCount, 1);
        }
    }

    /// <summary>
    /// 进入选择坐骑场景
    /// </summary>
    public void GameStart() {
        //进入游戏，进行数据的初始化
        InitGameData();
    }


    /// <summary>
    /// 游戏结束
    /// </summary>
    public void GameOver()
    {
        instance.gameState = EPlayState.PS_Over;
        if (CGameData.instance != null)
        {
            // Saves the total, unshifted distance; InitGameData copies this list into deathPoint
            // on the next start.
            CGameData.instance.userData.deathPoint.Add(distance);
        }
    }

    public void UnlockMount(int index) {

        if (mountLevel[index] == 0)
        {
            mountLevel[index] = 1;
        }
        CGameData.instance.UnlockMount(index);
    }

    public void AddItem(int itemIndex,int number)
    {
        CGameData.instance.AddItem(itemIndex, number);

    }

    public bool UserShortDash() //点击短冲技能，返回false表示冷却中的技能不可使用，true技能可用
    {
        // With dashCoolingTimeMax at 3, a successful dash blocks the next one for 3 seconds of
        // running time. InitGameData also starts the cooldown full, so no dash is possible in the
        // first 3 seconds.
        if (dashCoolingTime > 0)
        {
            return false;
        }
        else
        {
            dashCoolingTime = dashCoolingTimeMax;
            return true;
        }
    }
    #endregion
}
