/*
 * Keeps the role's invincible flag set for 5 seconds, or for whatever SetDuration sets after
 * AddComponent, and clears it when the skill is destroyed.
 */
using UnityEngine;

public class CSInvincible : CSSkill
{

    private CSRole _role;

    // Use this for initialization
    void Awake()
    {
        _duration = 5;
    }

    void Start()
    {
        _role = GetComponent<CSRole>();
        _role.mIsInvincible = true;
    }

    protected override void OnUpdate()
    {
        // Set again every frame so that another component clearing the flag does not cut this
        // skill short.
        _role.mIsInvincible = true;
        _duration -= Time.deltaTime;

        if (_duration < 0)
        {
            DestrotyThis();
            return;
        }
    }

    protected override void destrotyCallBack()
    {
        if (_role != null)
        {
            _role.mIsInvincible = false;
        }
        base.destrotyCallBack();
    }
}
