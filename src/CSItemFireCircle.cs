/*
 * Gives every border item of the ring this item's trigger handler, so touching any border reports
 * as the ring itself.
 */
using UnityEngine;

public class CSItemFireCircle : CSceneItem
{
    public CSceneItem[]  mBorders;
    
	void Start () {
        foreach (CSceneItem border in mBorders) {
            border.triggerEvent = triggerEvent;
        }
	}
}
