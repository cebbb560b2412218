/*
 * Turns an EAItemType reward code into a display name and an icon sprite name. type / 100 picks
 * the category (0 points, 1 props, 2 buddies, 3 clothing, 4 missiles), and type % 100 or the
 * offset from BT_JULIA picks the entry.
 */
using UnityEngine;

/**
 * 活动奖励类型(EAItemType)的名称与图标
 **/
public static class CAConfig {

	// 0xx 点数：无、金币、钻石、燃料、抽奖券
	static readonly string [] pointNames = { "" , "金币" , "钻石" , "燃料" , "抽奖券" };

	// 1xx 道具，顺序同 EItemType
	static readonly string [] propNames = { "喇叭花" , "急救包" , "辣椒" , "毛虫" , "磁铁" };

	/**
	 * 获取奖励类型所显示的名称
	 **/
	public static string GetPropNameByType( int type )
	{
		switch( type / 100 )
		{
		case 0: return pointNames[ type ];
		case 1: return propNames[ type % 100 ];
		case 2: return CGameData.GetBuddieName( (EBuddiesType)( type - (int)EAItemType.BT_JULIA ) );
		case 3: return "服装";
		case 4: return "导弹皮肤";
		}
		return string.Empty;
	}

	/**
	 * 获取奖励类型的图标名称
	 * EAItemType 的 3xx 是服装、4xx 是导弹，而 EGoodsType 的服装是 4xx、导弹是 3xx
	 **/
	public static string GetIconNameByType( int type )
	{
		switch( type / 100 )
		{
		// Each buddy takes ten EGoodsType values, so the n-th buddy after BT_JULIA maps to
		// GT_Buddies_JULIA + 10n.
		case 2: return CGameData.GetGoodsSpriteName( (EGoodsType)( (int)EGoodsType.GT_Buddies_JULIA + ( type - (int)EAItemType.BT_JULIA ) * 10 ) );
		case 3: return CGameData.GetGoodsSpriteName( (EGoodsType)( (int)EGoodsType.GT_Clothing_Default + type % 100 ) );
		case 4: return CGameData.GetGoodsSpriteName( (EGoodsType)( (int)EGoodsType.GT_Missiles_Default + type % 100 ) );
		}
		// Points and props fall back to an event sprite, for example 101 gives "events/award101".
		return "events/award" + type;
	}
}
