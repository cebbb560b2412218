/*
 * Rewrites each profile label every frame from GetProfile(i). The last label is formatted as a
 * time string and the others as plain numbers.
 */
using UnityEngine;

public class CIPProfile : CUIPanel {
    public UILabel[] valueLabels;
    public SYDEDEXPlayerTag playerTag;

    void Start () {
	}
	
    void Update () {
        for (int i = 0; i < valueLabels.Length; i++) {
            if (i == valueLabels.Length - 1) {
                valueLabels[i].text = CPlugTool.GetTimeStringForFloat(CGameData.instance.userData.GetProfile(i));
            }else {
                valueLabels[i].text = CGameData.instance.userData.GetProfile(i).ToString();
            }
        }
	}
}
