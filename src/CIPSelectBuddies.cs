/*
 * Buddy picker. Start highlights the currently selected buddy, clicks move enabledTag onto an
 * unlocked buddy, and OnEquip stores that choice and closes.
 */
using UnityEngine;

public class CIPSelectBuddies : CUIPopBox {
    public SYDEDEXBuddieItem[] buddies;
    public GameObject enabledTag;
    private EBuddiesType _currentType;
	void Start () {
        foreach (SYDEDEXBuddieItem item in buddies) {
            if (CGameData.instance.userData.selectBuddie == item.buddietype) {
                OnSelectBuddie(item.gameObject);
                return;
            }
        }
	}
	
    void Update () {
        
	}

    void OnSelectBuddie(GameObject go) {
        SYDEDEXBuddieItem buddie = go.GetComponent<SYDEDEXBuddieItem>();
        // Locked buddies are ignored, leaving both the marker and _currentType unchanged.
        if (buddie.checkIslock) {
            return;
        }
        _currentType = buddie.buddietype;
        enabledTag.transform.position = go.transform.position;
    }

    void OnEquip() {
        CGameData.instance.userData.selectBuddie = _currentType;
        Debug.Log(_currentType);
        gameObject.SetActive(false);
    }


}
