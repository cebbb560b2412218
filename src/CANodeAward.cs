using UnityEngine;
using System.Collections.Generic;

/**
 * 一个奖励节点：达到条件 condition 时获得 awards，服务器以 "condition*type#value,...*name" 表示
 **/
public class CANodeAward {

	// 领取条件（天数、金额、距离……）
	public int condition;

	// 该节点的奖励列表
	public List<CAAward> awards;

	// 节点的名称（礼包名），可为空
	public string nameMsg;
}
