/*
 * Buddy selector entry that tracks whether its buddy is unlocked and reflects that in its lock
 * icon, tint and collider.
 */
using UnityEngine;

public class SYDEDEXBuddieItem : MonoBehaviour {
    public UISprite buddieIcon;
    public GameObject lockObj;
    private bool _islock = true;
    public EBuddiesType buddietype;
    public bool checkIslock{
        get { return _islock; }
    }
	// Use this for initialization
	void Start () {
        // Items begin flagged as locked, so this first call unlocks the visuals. Update then
        // applies the real state every frame.
        Lock(!_islock);
	}

    /// <summary>
    /// Returns early when the state is unchanged, so the tint and collider change only on a switch.
    /// Locked items get a dark translucent tint and a disabled BoxCollider.
    /// </summary>
    private void Lock(bool isLock) {
        if (_islock == isLock) {
            return;
        }
        lockObj.SetActive(isLock);
        _islock = isLock;
        if (isLock) {
            buddieIcon.color = CPlugTool.CreateColor(71,53,36,120);
            
        }else {
            buddieIcon.color = CPlugTool.CreateColor(255,255,255,255);
        }
       GetComponent<BoxCollider>().enabled = !isLock;
       
    }
    void Update () {
        Lock(!CGameData.instance.isUnlockByBuddie(buddietype));
	}

}
