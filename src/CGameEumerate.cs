/// <summary>
/// 怪物的种类
/// </summary>
public enum SceneItemType{
	/// <summary>
	/// The sit gold.
	/// </summary>
	SIT_Gold = 0,

	/// <summary>
	/// The sit fire circle.
	/// </summary>
	SIT_FireCircle,
	
	/// <summary>
	/// The sit fire circle_ border.
	/// </summary>
	SIT_FireCircle_Border,
	
	/// <summary>
	/// The sit flydog.
	/// </summary>
	SIT_FlyDog,
	
	/// <summary>
	/// The sit frisbee.
	/// </summary>
	SIT_Frisbee,
	
	/// <summary>
	/// The sit flaming.
	/// </summary>
	SIT_Flaming,
	
	/// <summary>
	/// The sit fire stick.
	/// </summary>
	SIT_FireStick,
	
	/// <summary>
	/// The sit food_1.
	/// </summary>
	SIT_Food_1,
	
	/// <summary>
	/// The sit food_2.
	/// </summary>
	SIT_Food_2,
	
	/// <summary>
	/// The sit trigger_ challenge begin.
	/// </summary>
	SIT_Trigger_ChallengeBegin,
	
	/// <summary>
	/// The sit trigger_ challenge end.
	/// </summary>
	SIT_Trigger_ChallengeEnd,
	
	/// <summary>
	/// The sit trigger_hooray time begin.
	/// </summary>
	SIT_Trigger_hoorayTimeBegin,

	/// <summary>
	/// The sit gold_ big.
	/// </summary>
	SIT_Gold_Big,
	
	/// <summary>
	/// The sit trigger_ SO.
	/// </summary>
	SIT_Trigger_SOS,

	/// <summary>
	/// The SI t_ tutoria l_ touch.
	/// </summary>
	SIT_Tutorial_Touch = 90,
	
	/// <summary>
	/// The SI t_ tutoria l_ short dash.
	/// </summary>
	SIT_Tutorial_ShortDash,
	
	/// <summary>
	/// The SI t_ tutoria l_ unlockbuddies.
	/// </summary>
	SIT_Tutorial_UnLockBuddies,
	
	/// <summary>
	/// The SI t_ tutoria l_ food.
	/// </summary>
	SIT_Tutorial_Food,
	
	/// <summary>
	/// The sit mount_ TYPE.
	/// </summary>
	SIT_Mount_Random = 100,
	
	/// <summary>
	/// The sit mount_ BANANA.
	/// </summary>
	SIT_Mount_Banana,
	
	/// <summary>
	/// The sit mount_ BEEHIVE.
	/// </summary>
	SIT_Mount_Beehive,
	
	/// <summary>
	/// The sit mount_ PINKYBALLOO.
	/// </summary>
	SIT_Mount_PinkyBalloon,
	
	/// <summary>
	/// The sit mount_ SLIVER.
	/// </summary>
	SIT_Mount_Sliver,
	
	/// <summary>
	/// The sit SKIL l_ SPURT.
	/// </summary>
	SIT_SKILL_Spurt,
	
	/// <summary>
	/// The sit SKIL l_ SLOW.
	/// </summary>
	SIT_SKILL_Slow,
	
	/// <summary>
	/// The sit SKIL l_ GUDE.
	/// </summary>
	SIT_SKILL_Invincible,
	
	/// <summary>
	/// The sit SKIL l_ SOUL.
	/// </summary>
	SIT_SKILL_AbsoGold,
	
	/// <summary>
	/// The sit sce n_ clown.
	/// </summary>
	SIT_Scene_clown,
};

/// <summary>
/// 花跑通道的类型
/// </summary>
public enum EChunkType{
	/// <summary>
	/// 障碍的通道
	/// </summary>
	Object = 0,
	
	/// <summary>
	/// 金币的通道
	/// </summary>
	Coin,

	/// <summary>
	/// 火焰圈过关的通道
	/// </summary>
	Event,
	
	/// <summary>
	/// 神秘通道
	/// </summary>
	Challenge,
};	

/// <summary>
/// 场景道具特效的类型
/// </summary>
public enum ESceneItemEffectType{		
	/// <summary>
	/// The SIE t_ followself.
	/// </summary>
	ET_FollowSelf = 0,
	
	/// <summary>
	/// The SIE t_ fullscree n_rect.
	/// </summary>
	ET_FullScreen,
	
	/// <summary>
	/// The SIE t_ followrole.
	/// </summary>
	ET_FollowRole,
	
	/// <summary>
	/// The SIE t_ worldrole.
	/// </summary>
	ET_WorldRole,
	
	/// <summary>
	/// The SIE t_ worlditem.
	/// </summary>
	ET_WorldItem,
};
/// <summary>
/// 道具的类型
/// </summary>
public enum EMountType{
	/// <summary>
	/// 火箭。速度提升的道具
	/// </summary>
	EMT_Rocket = 0,
	
	/// <summary>
	/// 香蕉。减速的道具
	/// </summary>
	EMT_Banana,
	
	/// <summary>
	/// 一窝峰。弹出的道具
	/// </summary>
	EMT_Beehive,
	
	/// <summary>
	/// 气球。重生的道具
	/// </summary>
	EMT_PinkyBalloon,
	
	/// <summary>
	/// 无敌盾。碰伤无效
	/// </summary>
	EMT_Sliver,
	
	/// <summary>
	/// //NULL
	/// </summary>
	EMT_NONE
};

/// <summary>
/// 被killed的类型
/// </summary>
public enum RoleDeathType{
	/// <summary>
	/// 当对象消失的时候
	/// </summary>
	RDT_Destory=0,
	/// <summary>
	/// 当kill的时候。重生
	/// </summary>
	RDT_Seckill,
	/// <summary>
	/// 当火被烧伤的时候
	/// </summary>
	RDT_Burn
};

/// <summary>
/// 道具的类型
/// </summary>
public enum EItemType{
	
	/// <summary>
	/// 喇叭花
	/// </summary>
	ET_HeadDash = 0,
	
	/// <summary>
	/// 急救包
	/// </summary>
	ET_HeartReviver,
	
	/// <summary>
	/// 辣椒
	/// </summary>
	ET_Food_1,
	
	/// <summary>
	/// 毛虫
	/// </summary>
	ET_Food_2,

	/// <summary>
	/// 磁铁
	/// </summary>
	ET_Food_3,

	/// <summary>
	/// 表示道具的总类型的数量
	/// </summary>
	ET_Count
};

/// <summary>
/// 物品的类型
/// </summary>
public enum EAItemType{
	/// <summary>
	/// Grouped by hundreds: 100s items, 200s buddies, 300s clothing, 400s missiles, 500s upgrades.
	/// Within a group the offset follows the matching enum's order.
	/// </summary>
	NONE = 0,
	Gold = 1,
	Diamond = 2,
	Fule = 3,
	LuckyDraw = 4,

	ET_HeadDash = 100,
	ET_HeartReviver = 101,
	ET_Food_1 = 102,
	ET_Food_2 = 103,
	ET_Food_3 = 104,

	/// <summary>
	/// BT_Rocket is 200, while EBuddiesType.BT_Rocket is -1. The two enums do not map by a fixed
	/// offset.
	/// </summary>
	BT_Rocket = 200,
	BT_JULIA = 201,
	BT_BENE = 202,
	BT_DUMBY = 203,
	BT_RONAL = 204,

	CT_Clothing = 300,
	CT_Clothing_1 = 301,

	GT_Missiles = 400,
	GT_Missiles_1 = 401,

	UT_Dash = 500,
	UT_Magnet = 501,
	UT_Shields = 502,
	UT_TimeDecrease = 503,
};

/// <summary>
/// 界面类型
/// </summary>
public enum EPanel{
	/// <summary>
	/// 主菜单
	/// </summary>
	PT_Main=0,
	/// <summary>
	/// The PT_ launch.
	/// </summary>
	PT_Launch,
	/// <summary>
	/// 商城
	/// </summary>
	PT_Store,
	/// <summary>
	/// 升级
	/// </summary>
	PT_Upgrade,

	/// <summary>
	/// 服装
	/// </summary>
	PT_Clothing,
	/// <summary>
	/// 伙伴
	/// </summary>
	PT_Buddies,
	/// <summary>
	/// The PT_ utilities.
	/// </summary>
	PT_Utilities,

	/// <summary>
	/// The PT_ circus bank.
	/// </summary>
	PT_CircusBank,

	/// <summary>
	/// 简介
	/// </summary>
	PT_Profile,

	/// <summary>
	/// 关于
	/// </summary>
	PT_About,

	/// <summary>
	/// The PT_ high scores.
	/// </summary>
	PT_HighScores,
	
	/// <summary>
	/// 导弹皮肤
	/// </summary>
	PT_Missiles,

	/// <summary>
	/// Implicit value 12, the last of the main panels before the popup block at 500.
	/// </summary>
	PT_Missions,
	
	/// <summary>
	/// The PT_ POPU p_ select buddies.
	/// </summary>
	PT_POPUP_SelectBuddies = 500,
	
	/// <summary>
	/// 游戏暂停界面
	/// </summary>
	PT_Game_Pause=1001,
	
	/// <summary>
	/// 游戏结束界面
	/// </summary>
	PT_Game_Over,
	
	/// <summary>
	/// 火焰圈界面
	/// </summary>
	PT_Game_LevelUP,
	
	/// <summary>
	/// 返回上个界面
	/// </summary>
	PT_OTHER_BACK=9000,
	
	/// <summary>
	/// 空
	/// </summary>
	PT_NONE=9999
};

/// <summary>
/// SIG entries come first and ACC entries after, numbered 0-12 in order.
/// </summary>
public enum EProfile{
	PF_SIG_Distance = 0,
	PF_SIG_Coins,
	PF_SIG_Clowns,
	PF_SIG_FireCircle,
	PF_SIG_Score,
	
	PF_ACC_Distance,
	PF_ACC_Coins,
	PF_ACC_Clowns,
	PF_ACC_FireCircle,
	PF_ACC_DeathCount,
	PF_ACC_RevivalCount,
	PF_ACC_LaunchingCount,
	PF_ACC_GameTime,
};

/// <summary>
/// 升级的类型
/// </summary>
public enum EUpgradeType{
	/// <summary>
	/// The UT_ dash.
	/// </summary>
	UT_Dash = 0,
	
	/// <summary>
	/// The UT_ magnet.
	/// </summary>
	UT_Magnet,
	
	/// <summary>
	/// The UT_ shields.
	/// </summary>
	UT_Shields,
	
	/// <summary>
	/// The UT_ time decrease.
	/// </summary>
	UT_TimeDecrease
};

/// <summary>
/// 服装类型 对应的需要购入的道具ID
/// </summary>
public enum EClothingType{
	
	/// <summary>
	/// 背心君
	/// </summary>
	CT_Clothing_Default = 0,
	
	/// <summary>
	/// 复古制服_女 Costume_Steam-Punk female
	/// </summary>
	CT_Clothing_1,
	
	/// <summary>
	/// 复古制服_男 Costume_Steam-Punk male
	/// </summary>
	CT_Clothing_2,
	
	/// <summary>
	/// 职业杂技服_女 Costume_Circus Kit female
	/// </summary>
	CT_Clothing_3,
	
	/// <summary>
	/// 职业杂技服_男 Costume_Circus Kit male
	/// </summary>
	CT_Clothing_4,
	
	/// <summary>
	/// 办公室_女 Costume_Office Lady
	/// </summary>
	CT_Clothing_5,
	
	/// <summary>
	/// 办公室_男 Costume_Office Man
	/// </summary>
	CT_Clothing_6,
	
	/// <summary>
	/// 运动装_女 Costume_Amazonian female
	/// </summary>
	CT_Clothing_7,
	
	/// <summary>
	/// 运动装_男 Costume_Amazonian male
	/// </summary>
	CT_Clothing_8,
	
	/// <summary>
	/// 现代风_女 Costume_Bad Girl
	/// </summary>
	CT_Clothing_9,
	
	/// <summary> 
	/// 现代风_男 Costume_Bad Boy
	/// </summary>
	CT_Clothing_10,
	
	/// <summary>
	/// 舞女 Costume_Geisha
	/// </summary>
	CT_Clothing_11,
	
	/// <summary>
	/// 海洋少女 Sailor moon
	/// </summary>
	CT_Clothing_12,
	
	/// <summary>
	/// 月龙少女 Iron Lady
	/// </summary>
	CT_Clothing_13,
	
	/// <summary>
	/// Values run 0-14 and are used as array indices, so score tables need 15 entries.
	/// </summary>
	CT_Clothing_14
};

/// <summary>
/// 商品类型 对应的需要购入的道具ID
/// </summary>
public enum EGoodsType{

	/// <summary>
	/// 表示预销售类型的没有设定时用到的类型
	/// </summary>
	GT_NONE = 0,

	/// <summary>
	/// The GT_ Missile s_ default.
	/// </summary>
	GT_Missiles_Default = 300,
	
	/// <summary>
	/// The GT_ Missile s_1.
	/// </summary>
	GT_Missiles_1,
	
	/// <summary>
	/// The GT_ Missile s_2.
	/// </summary>
	GT_Missiles_2,
	
	/// <summary>
	/// The GT_ Missile s_3.
	/// </summary>
	GT_Missiles_3,
	
	/// <summary>
	/// The GT_ Missile s_4.
	/// </summary>
	GT_Missiles_4,
	
	/// <summary>
	/// The GT_ Missile s_5.
	/// </summary>
	GT_Missiles_5,
	
	/// <summary>
	/// The GT_ Missile s_6.
	/// </summary>
	GT_Missiles_6,
	
	/// <summary>
	/// The GT_ Missile s_7.
	/// </summary>
	GT_Missiles_7,
	
	/// <summary>
	/// The GT_ Missile s_8.
	/// </summary>
	GT_Missiles_8,
	
	/// <summary>
	/// The GT_ Missile s_9.
	/// </summary>
	GT_Missiles_9,
	
	/// <summary>
	/// The GT_ Missile s_10.
	/// </summary>
	GT_Missiles_10,
	
	/// <summary>
	/// The GT_ Missile s_11.
	/// </summary>
	GT_Missiles_11,
	
	/// <summary>
	/// The GT_ Missile s_12.
	/// </summary>
	GT_Missiles_12,
	
	/// <summary>
	/// The GT_ Missile s_13.
	/// </summary>
	GT_Missiles_13,
	
	/// <summary>
	/// The GT_ Missile s_14.
	/// </summary>
	GT_Missiles_14,

	/// <summary>
	/// 背心君
	/// </summary>
	GT_Clothing_Default = 400,

	/// <summary>
	/// 复古制服_女 Costume_Steam-Punk female
	/// </summary>
	GT_Clothing_1,

	/// <summary>
	/// 复古制服_男 Costume_Steam-Punk male
	/// </summary>
	GT_Clothing_2,

	/// <summary>
	/// 职业杂技服_女 Costume_Circus Kit female
	/// </summary>
	GT_Clothing_3,

	/// <summary>
	/// 职业杂技服_男 Costume_Circus Kit male
	/// </summary>
	GT_Clothing_4,
	
	/// <summary>
	/// 办公室_女 Costume_Office Lady
	/// </summary>
	GT_Clothing_5,
	
	/// <summary>
	/// 办公室_男 Costume_Office Man
	/// </summary>
	GT_Clothing_6,

	/// <summary>
	/// 运动装_女 Costume_Amazonian female
	/// </summary>
	GT_Clothing_7,

	/// <summary>
	/// 运动装_男 Costume_Amazonian male
	/// </summary>
	GT_Clothing_8,
	
	/// <summary>
	/// 现代风_女 Costume_Bad Girl
	/// </summary>
	GT_Clothing_9,
	
	/// <summary> 
	/// 现代风_男 Costume_Bad Boy
	/// </summary>
	GT_Clothing_10,
	
	/// <summary>
	/// 舞女 Costume_Geisha
	/// </summary>
	GT_Clothing_11,
	
	/// <summary>
	/// 海洋少女 Sailor moon
	/// </summary>
	GT_Clothing_12,

	/// <summary>
	/// 月龙少女 Iron Lady
	/// </summary>
	GT_Clothing_13,

	/// <summary>
	/// 414; the clothing block runs 400-414, matching EClothingType 0-14 plus 400.
	/// </summary>
	GT_Clothing_14,

	/// <summary>
	/// JULIA
	/// </summary>
	GT_Buddies_JULIA = 500,
	//升级
	GT_Buddies_JULIA_Upgrade = 501,
	/// <summary>
	/// BENE
	/// </summary>
	GT_Buddies_BENE = 510,
	//升级
	GT_Buddies_BENE_Upgrade = 511,
	/// <summary>
	/// DUMBY
	/// </summary>
	GT_Buddies_DUMBY = 520,
	//升级
	GT_Buddies_DUMBY_Upgrade = 521,
	/// <summary>
	/// RONAL
	/// </summary>
	GT_Buddies_RONAL = 530,
	//升级
	GT_Buddies_RONAL_Upgrade = 531,

	/// <summary>
	/// Sits between the buddy block and the single-purchase block at 1000.
	/// </summary>
	GT_OTHER_NOT_LOCK = 999,

	/// <summary>
	/// 喇叭花
	/// </summary>
	GT_SIG_HeadDash = 1000,
	//5
	GT_SIG_HeadDask5 = 1005,

	/// <summary>
	/// 急救包
	/// </summary>
	GT_SIG_HeartReviver = 1100,
	//5
	GT_SIG_HeartReviver5 = 1105,

	/// <summary>
	/// 燃油
	/// </summary>
	GT_SIG_Fuel = 1200,
	//5
	GT_SIG_Fuel5 = 1205,
	//12
	GT_SIG_Fuel12 = 1212,
	//28
	GT_SIG_Fuel28 = 1228,
	//60
	GT_SIG_Fuel60 = 1260,

	/// <summary>
	/// 20钻石
	/// </summary>
	GT_SIG_Diamond20 = 1302,
	/// <summary>
	/// 100钻石
	/// </summary>
	GT_SIG_Diamond100 = 1310,
	/// <summary>
	/// 220钻石
	/// </summary>
	GT_SIG_Diamond220 = 1322,
	/// <summary>
	/// 460钻石
	/// </summary>
	GT_SIG_Diamond460 = 1346,
	/// <summary>
	/// 960钻石
	/// </summary>
	GT_SIG_Diamond960 = 1396,
	/// <summary>
	/// 2000钻石
	/// </summary>
	GT_SIG_Diamond2000 = 1399,

	/// <summary>
	/// 2w
	/// </summary>
	GT_SIG_Gold2W = 1402,
	/// <summary>
	/// 5w
	/// </summary>
	GT_SIG_Gold5W = 1405,
	/// <summary>
	/// 12w
	/// </summary>
	GT_SIG_Gold12W = 1412,
	/// <summary>
	/// 25w
	/// </summary>
	GT_SIG_Gold25W = 1425,
	/// <summary>
	/// 60w
	/// </summary>
	GT_SIG_Gold60W = 1460,

	/// <summary>
	/// 辣椒
	/// </summary>
	GT_SIG_Food_1 = 1501,
	/// <summary>
	/// 辣椒5个
	/// </summary>
	GT_SIG_Food_1_5 = 1505,

	/// <summary>
	/// 毛虫
	/// </summary>
	GT_SIG_Food_2 = 1601,
	/// <summary>
	/// 毛虫5个
	/// </summary>
	GT_SIG_Food_2_5 = 1605,

	/// <summary>
	/// 磁铁
	/// </summary>
	GT_SIG_Food_3 = 1701,
	/// <summary>
	/// 磁铁5个
	/// </summary>
	GT_SIG_Food_3_5 = 1705,
};

/// <summary>
/// 商品的状态
/// </summary>
public enum EGoodsState{
	/// <summary>
	/// Ordered from least to most owned: locked, unbought, owned and unequipped, equipped.
	/// </summary>
	GS_Lock = 0,
	GS_NoBuy,
	GS_UnEquit,
	GS_Equit,
};

public enum EItemTypeForGoods{
	ITF_NONE = 0,

	/// <summary>
	/// 道具
	/// </summary>
	ITF_Prop,

	/// <summary>
	/// 伙伴
	/// </summary>
	ITF_Buddies,

	/// <summary>
	/// 服装
	/// </summary>
	ITF_Clothing,

	/// <summary>
	/// 导弹皮肤
	/// </summary>
	ITF_Missiles,
};

/// <summary>
/// 支付的类型
/// </summary>
public enum EPayType{
	/// <summary>
	/// Implicit values 0-17. Each pack's number is its position, so insert new entries only at the
	/// end.
	/// </summary>
	NONE = 0,
	Diamond_1,
	Diamond_2,
	Diamond_3,
	Diamond_4,
	UpLevel_1,
	UpLevel_2,
	UpLevel_3,
	UpLevel_4,
	UpLevel_5,
	SupperSnacks,
	SpurtPacks,
	RevivePacks,
	FirstTopUpPacks,
	SkinPacks1,
	SkinPacks2,
	SkinPacks3,
	SkinPacks4,
};

/// <summary>
/// ECoin结合EControlCoin 控制label中及coin中的数据和类型同步显示
/// </summary>
public enum ECoin{
	/// <summary>
	/// 游戏金币
	/// </summary>
	CT_Gold=0,
	
	/// <summary>
	/// 游戏钻石
	/// </summary>
	CT_Diamond,

	/// <summary>
	/// RMB
	/// </summary>
	CT_RMB,

	/// <summary>
	/// US - 美元
	/// </summary>
	CT_US,

	/// <summary>
	/// Euro - 欧元
	/// </summary>
	CT_Euro,
};

/// <summary>
/// label显示的类型
/// </summary>
public enum ELabelType{
	/// <summary>
	/// 金币
	/// </summary>
	LT_Gold = 0,

	/// <summary>
	/// 钻石
	/// </summary>
	LT_Diamond,
};

/// <summary>
/// 节点的类型
/// 普通情况下显示钻石
/// </summary>
public enum ENodeType{
	/// <summary>
	/// 普通节点
	/// </summary>
	LevelNode = 0,

	/// <summary>
	/// HoorayTime节点
	/// </summary>
	HoorayTime = 1,
}

/// <summary>
/// 游戏场景buddies类型
/// </summary>
public enum EBuddiesType{
	/// <summary>
	/// 未骑乘
	/// </summary>
	BT_Rocket = -1,
	
	/// <summary>
	/// Buddies角色1 julia
	/// </summary>
	BT_JULIA=0,
	
	/// <summary>
	/// Buddies角色2 bene
	/// </summary>
	BT_BENE,
	
	/// <summary>
	/// Buddies角色3 dumby
	/// </summary>
	BT_DUMBY,
	
	/// <summary>
	/// Buddies角色4 ronal
	/// </summary>
	BT_RONAL
};

/// <summary>
/// 游戏状态
/// </summary>
public enum EPlayState{
	/// <summary>
	/// 启动状态
	/// </summary>
	PS_Launch = 0,
	
	/// <summary>
	/// 运行状态
	/// </summary>
	PS_Running,
	
	/// <summary>
	/// 暂停状态
	/// </summary>
	PS_Pause,
	
	/// <summary>
	/// 死亡状态
	/// </summary>
	PS_Death,
	
	/// <summary>
	/// 升级动画
	/// </summary>
	PS_UpgradeAnim,
	
	/// <summary>
	/// 最后一次游戏过场中有timescale的概率导致游戏动画没来的及跑就可能导致游戏层没有关掉
	/// </summary>
	PS_Over,

	/// <summary>
	/// 绑定玩家平台账号中
	/// </summary>
	PS_Wait,
};

/// <summary>
/// Receives the effect type whose display should end.
/// </summary>
public delegate void hidEffect(EEffectType type);
/// <summary>
/// 游戏中出现的效果类型
/// </summary>
public enum EEffectType{
	/// <summary>
	/// Implicit 0-6 in declaration order.
	/// </summary>
	Boom = 0,	
	
	Sprint,
	
	SlowSpeed,
	
	Invincible,
	
	AbsoGold,
	
	BeginSprint,

	GettingSkill,
};
