/*
 * Serializable record holding a title's level, distance, gold, clown counts, icon, name and
 * awards.
 */
using System;
using UnityEngine;

[Serializable]
public class CTitleData
{
	public int lv;

	public int distance;

	public int gold;

	public int clown;

	public string titleIcon;

	public string titleName;

	public int awardGold;

	public EGoodsType[] awards;
}
