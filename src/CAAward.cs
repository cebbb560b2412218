using UnityEngine;

/**
 * 一项奖励：类型(EAItemType) 与数量，服务器以 "type#value" 表示
 **/
public class CAAward {

	// 奖励的类型 EAItemType
	public int type;

	// 奖励的数量
	public int value;

	public CAAward( string msg )
	{
		string [] items = msg.Split('#');

		type = int.Parse( items[0] );

		value = int.Parse( items[1] );
	}
}
