/*
 * Speed boost lasting 5 seconds. It adds 3.6 to the role's velocity scale, keeps the role
 * invincible, plays the animation on the camera's parent and pulls in nearby gold the same way
 * CSAbsorbGold does. On removal it undoes all of this and adds a CSInvincible so that
 * invincibility lasts one more second.
 */
using UnityEngine;

public class CSSpurt : CSSkill
{

    private CSRole _role;
    private float _spurtRota = 3.6f;


    
    // Use this for initialization
    void Awake()
    {
        _duration = 5;
    }

    void Start()
    {
        _role = GetComponent<CSRole>();
        _role.mVelocityScale += _spurtRota;
        Camera.main.transform.parent.animation.Play();
    }

    protected override void OnUpdate()
    {
        _role.mIsInvincible = true;
        _duration -= Time.deltaTime;

        if (_duration < 0)
        {
            DestrotyThis();
            return;
        }

        float distance = 5;
        float velocity = 40;

        float step = velocity * Time.deltaTime;

        foreach (GameObject obj in CSceneObjManage.instance.itemList)
        {
            // Skips destroyed entries, which Unity's equality check reports as null.
            if (obj == null)
            {
                continue;
            }

            CSceneItem item = obj.GetComponent<CSceneItem>();
            if (item != null && item.itemType == SceneItemType.SIT_Gold)
            {
                float itemDistance = Vector3.Distance(transform.position, item.transform.position);
                if (itemDistance < distance && item.isValid)
                {
                    Vector3 diffVect = transform.position - item.transform.position;
                    float fraction = step / itemDistance;
                    item.transform.position = item.transform.position + diffVect * fraction;
                }
            }
        }
    }

    protected override void destrotyCallBack()
    {
        _role.mVelocityScale -= _spurtRota;
        _role.mIsInvincible = false;
        Camera.main.transform.parent.animation.Stop();

        base.destrotyCallBack();

        // AddComponent runs Awake at once, which sets 5 seconds, so the SetDuration call after it
        // leaves 1 second.
        CSInvincible invincible = _role.gameObject.AddComponent<CSInvincible>();

        invincible.SetDuration(1.0f);

    }
}
