/*
 * Makes touching the linked fire item raise this item's own trigger event, by giving fireItem the
 * same handler in Start.
 */
using UnityEngine;

public class CSItemBreather : CSceneItem
{
    public CSceneItem   fireItem;

	void Start () {
        fireItem.triggerEvent = triggerEvent;
	}

    void Update()
    {

    }
}
