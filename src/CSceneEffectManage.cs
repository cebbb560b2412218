/*
 * Shows skill effects that follow the player character. ShowEffect turns on the effect object in
 * the slot given by the effect type, places it at the role and hands HidEffect to the skill so the
 * skill can turn it off later. Update keeps each active effect on the role every frame.
 */
using UnityEngine;


public class CSceneEffectManage : MonoBehaviour {
    public GameObject[] effects;
    /// <summary>
    /// 技能解除时相冲效果
    /// </summary>
    public GameObject skillLose_effect;
    public GameObject effect_shortDash;
    public Transform fullEffectTransform;

    #region 板块函数
    static CSceneEffectManage _instance = null;
    //游戏例单
    public static CSceneEffectManage instance
    {
        get
        {
            return _instance;
        }
    }
     
	void Awake () 
    {
		// Make sure there is at most one instance of this class
		if ( _instance != null && _instance != this ) {	
			Debug.LogError("Multiple instances of CGameManage existence!!!");
			return;
		}
		_instance = this;
	}
    #endregion

    #region 技能特效相关

    /// <summary>
    /// 附加技能−磁铁（effectID）
    /// </summary>
    public void ShowEffect(EEffectType type, CSSkill skill)
    {
        // The enum's integer value is the array index, so effects needs a slot for each type used.
        GameObject effect = effects[(int)type];
        effect.SetActive(true);
        effect.transform.position = CSceneObjManage.instance.mRole.transform.position + new Vector3(0, 0, -1);
        // The skill receives the hide callback, so ending the effect is left to the skill.
        skill.setHidDelegate(type, HidEffect);
    }

    public void HidEffect(EEffectType type)
    {
        Debug.Log(type + "| hidEffect");
        effects[(int)type].gameObject.SetActive(false);
    }
    #endregion

    // Update is called once per frame
    void Update () {
        // Starts at 1, so the object in slot 0 is never moved here. Active effects are placed at z
        // +0.02 from the role, not the -1 that ShowEffect uses.
        for (int i = 1; i < effects.Length; i++)
        {
            if (effects[i] != null && effects[i].activeSelf)
            {
                effects[i].transform.position = CSceneObjManage.instance.mRole.transform.position + new Vector3(0, 0, 0.02f);
            }
                    
        }
    }
}
