/*
 * Keeps the award widget showing the next title's award, refreshing only when the current title
 * object changes.
 */
using UnityEngine;

public class CIPMission : CUIPanel {
    public SYDEDEXAward awardWidget;
    void Start () {
	}
	
    CTitleData _titleData;
    void Update () {
        if (_titleData != CGameData.instance.GetCurrentTitleData()) {
            _titleData = CGameData.instance.GetCurrentTitleData();
            awardWidget.SetAward(CGameData.instance.GetNextTitleData());
        }
	}
}
