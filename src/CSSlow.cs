/*
 * Lowers the role's velocity scale by 0.5 for 8 seconds and adds the same 0.5 back on removal, so
 * it combines with other additive speed changes.
 */
using UnityEngine;

public class CSSlow : CSSkill
{

    private CSRole _role;
    private float _slowRota = 0.5f;
    
    void Start()
    {
        _role = GetComponent<CSRole>();
        _role.mVelocityScale -= _slowRota;
    }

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
    }

    protected override void destrotyCallBack()
    {
        _role.mVelocityScale += _slowRota;

        base.destrotyCallBack();
    }

}
