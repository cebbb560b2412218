/*
 * Tutorial trigger. When the role enters, it forces the mount off the ground, turns off gravity
 * and player control, and then each frame eases the mount's y toward valueY. When the role leaves,
 * control and gravity come back, the tutorial panel for this item type is shown, and the item
 * deactivates.
 */
using UnityEngine;

public class CSTutorailItem : CSceneItem
{
    public float valueY;//要剛好到達的y
    private CSRole _role;//角色
    public float velocity = 5;//角色到達指定位置時的速度 單位：m/s²

    // Use this for initialization
    void Start()
    {
    }

    void Update()
    {
        if (_role != null)
        {
            // Lerp by deltaTime times velocity closes that fraction of the gap each frame. At 60
            // fps with velocity 5 that is about 8 percent per frame, so the approach slows near
            // valueY.
            float y = Mathf.Lerp(_role.Mount.transform.position.y, valueY, Time.deltaTime*velocity);

            _role.Mount.transform.position = new Vector3(_role.Mount.transform.position.x, y, _role.Mount.transform.position.z);
        }
    }

    protected override void OnTriggerEnter(Collider other)
    {
        CSRole role = other.GetComponent<CSRole>();
        if (role != null)
        {
            _role = role;
            _role.Mount.InputTouchEnd(0, 0);//強制角色離開一樓
            role.Mount.rigidbody.useGravity = false;//關閉重力
            role.Mount.rigidbody.velocity = Vector3.zero;
            CSceneObjManage.instance.disableControl = true;//強制角色無法操控     
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (_role != null && other.gameObject == _role.gameObject)
        {
            CSceneObjManage.instance.disableControl = false;

            //显示 操作说明
            if (CIPTutorial.instance != null)
            {
                CIPTutorial.instance.ShowTutorialPanel(itemType);
            }
            gameObject.SetActive(false);

            _role.Mount.rigidbody.useGravity = true;//开启重力
        }
    }
}
