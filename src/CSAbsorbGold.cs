/*
 * Skill lasting 8 seconds. Each frame it pulls valid gold items within 5 units toward this object
 * at 40 units per second, and it removes itself through DestrotyThis once the time runs out.
 */
using UnityEngine;

public class CSAbsorbGold : CSSkill
{
    private float _velocity = 40;
    private float _distance = 5;

    // Use this for initialization
    void Awake()
    {
        _duration = 8;
    }

    protected override void OnUpdate()
    {
        _duration -= Time.deltaTime;

        if (_duration < 0)
        {
            DestrotyThis();
            return;
        }

        float step = _velocity * Time.deltaTime;

        foreach (GameObject obj in CSceneObjManage.instance.itemList)
        {
            CSceneItem item = obj.GetComponent<CSceneItem>();
            if (item != null && item.itemType == SceneItemType.SIT_Gold)
            {
                float itemDistance = Vector3.Distance(transform.position, item.transform.position);
                if (itemDistance < _distance && item.isValid)
                {
                    Vector3 diffVect = transform.position - item.transform.position;
                    // Scaling the offset by step over distance moves the item exactly step units
                    // along the line to this object. At 60 fps step is about 0.67, so an item 4
                    // units away ends about 3.33 away.
                    float fraction = step / itemDistance;
                    item.transform.position = item.transform.position + diffVect * fraction;
                }
            }
        }
    }
}
