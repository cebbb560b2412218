/*
 * Top bar showing fuel icons, a fuel timer or surplus, gold and diamond counters and the player
 * title, all refreshed every frame from CGameData. deductFuel starts the first fuel icon's
 * animation and keeps a callback. Update waits for that animation to stop, then takes one unit of
 * fuel, logs the use and passes the icon to the callback, which CIPLaunch uses to start its
 * flight. The static instance is assigned in Start.
 */
using UnityEngine;

public class CITGunpowderInfo : MonoBehaviour {
    public static CITGunpowderInfo instance;
    public enum ETopTag {
        hide,
        fuel,
        rank,
    }

    public delegate void OnFuelPlayFinish(GameObject fuel);

    private OnFuelPlayFinish onFuelPlayFnish;

    public GameObject powerObj;
    public UILabel timeLabel;
	public GameObject[] fules;
    public SYDEDEXNumberGradient coin_gold;
    public SYDEDEXNumberGradient coin_diamond;
    public SYDEDEXPlayerTitle playerTitle;
    public Animation fuleTipsAnima;
    // tag的状态
    public ETopTag currentTag {
        // Reports hidden when the bar itself is inactive. Otherwise it reports fuel when powerObj
        // is active and rank when it is not.
        get { 
           if (!gameObject.activeSelf) {
               return ETopTag.hide;
           }
            if (powerObj.activeSelf) {
                return ETopTag.fuel;
            }
            else {
                return ETopTag.rank;
            }
        
        }
    }

    void Start () {
        instance = this;
	}

    /// <summary>
    /// The fuel view and the player title are never shown together.
    /// </summary>
    public void ShowFuel(bool isShow) {
        powerObj.SetActive(isShow);
        playerTitle.gameObject.SetActive(!isShow);
    }

    private GameObject _current;
    /// <summary>
    /// Always animates fules[0]. A second call before the first animation ends replaces the
    /// callback and restarts that animation.
    /// </summary>
    public void deductFuel(OnFuelPlayFinish fuelplayFinish) {
        onFuelPlayFnish = fuelplayFinish;
        int curNumber = (int)CGameData.instance.userData.fuel;
		Debug.Log("xxxxxxxxx"+curNumber);
        curNumber = curNumber >= 5 ? 5 : curNumber;
        _current = fules[0];
        _current.animation.Stop();
        _current.animation.Rewind();
        _current.animation.Play();
    }

    // Update is called once per frame
    void Update () {
        // _current is cleared first, so the deduction happens once per animation; for example,
        // fuel 3.4 becomes 2.4.
        if (_current != null && !_current.animation.isPlaying) {
            GameObject go = _current;
            _current = null;
            CGameData.instance.userData.fuel--;
			Umeng.Analytics.Event("useItem", "GT_SIG_Fuel");
            if (onFuelPlayFnish != null) {
                onFuelPlayFnish(go);
            }
        }

        if (timeLabel != null) {

			// Fuel above the icon count shows the surplus, for example 7 fuel with 5 icons shows
			// "+2". Below the icon count it shows the time until the next whole unit: (1 -
			// fraction) / fuelRecoverRate, with the first three characters removed. A value at or just
			// above the icon count shows "MAX".
			if ((int)CGameData.instance.userData.fuel > fules.Length) {
                timeLabel.transform.parent.gameObject.SetActive(true);
				timeLabel.text = "+" + ((int)CGameData.instance.userData.fuel - fules.Length);
			} else if (CGameData.instance.userData.fuel >= fules.Length) {
                timeLabel.text = "MAX";
			} else if (CGameData.instance.userData.fuel < fules.Length) {
                timeLabel.transform.parent.gameObject.SetActive(true);
				float surplusFuel = (int)CGameData.instance.userData.fuel;
				surplusFuel =  CGameData.instance.userData.fuel - surplusFuel;
				timeLabel.text = CPlugTool.GetTimeStringForFloat((1 - surplusFuel)/CGameData.instance.fuelRecoverRate).Substring(3);
            }
        }

        coin_gold.SetNumber(CGameData.instance.userData.coin_Gold);
        coin_diamond.SetNumber(CGameData.instance.userData.coin_Diamond);

        if (playerTitle != null) {
            playerTitle.SetTitle(CGameData.instance.userData.rankLv, CGameData.instance.GetCurrentTitleData());
        }

        // Icon i shows when fuel is at least i + 1, so fuel 2.6 lights icons 0 and 1.
        for (int i = 0; i < fules.Length; i++) {
            if (i <= CGameData.instance.userData.fuel - 1) {
                fules[i].SetActive(true);

            }
            else {
                fules[i].SetActive(false);
            }
        }

        // The warning animation plays only while fuel is under one whole unit, and it is rewound
        // when it stops.
        if (CGameData.instance.userData.fuel < 1f) 
		{
			if (!fuleTipsAnima.isPlaying) 
			{
				fuleTipsAnima.Play();
			}
        } else {
			if (fuleTipsAnima.isPlaying) 
			{
				fuleTipsAnima.Stop();
				fuleTipsAnima.Rewind();
			}
		
		}

	
	}
}
