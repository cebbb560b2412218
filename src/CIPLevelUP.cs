/*
 * Plays the post-run level-up sequence. The mission panel and player tag slide in, and then
 * missions 0 to 2 are checked in order. Each newly completed mission plays its finish animation
 * and flies a star to the next empty slot on the player tag, after which the star and the mission
 * are recorded. Reaching three stars runs the upgrade animation, which raises the level and shows
 * the title award. Otherwise, once index 3 is reached, the panel waits two seconds and moves to
 * the game-over panel.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// 升级界面
/// </summary>
public class CIPLevelUP : CUIPanel {
    /// <summary>
    /// 玩家名片
    /// </summary>
    public SYDEDEXPlayerTag playerTag;
    /// <summary>
    /// 任务面板
    /// </summary>
    public SYDEDEXMissionPanel missionPanel;
    /// <summary>
    /// 标题奖励面板
    /// </summary>
    public SYDEDEXAward awardPanel;
    /// <summary>
    /// 星星动态飞行
    /// </summary>
    public TweenPosition starMoveObj;
    /// <summary>
    /// Index of the mission being processed. It stays -1 until the first enable, and
    /// OnStarMoveFinish ignores calls while it is outside 0 to 2.
    /// </summary>
    private int _currentIndex = -1;
    /// <summary>
    /// 任务的动画序列
    /// </summary>
    public CCAnimationSequence[] missionFinishAS;
    /// <summary>
    /// 升级动画
    /// </summary>
    public CCAnimationSequence upgradeAS;

    public AudioClip levelEffect;
    
    void Start () {
	}

    void Update () {
    }
	
    /// <summary>
    /// 检查停下来的任务是否全部完成
    /// </summary>
    /// <param name="index"></param>
    private void CheckMissionDone(int index) {

        if (index >= 3) {
            StartCoroutine("OnPlayFinish");
            return;
        }
        _currentIndex = index;
        bool isDone = CGameData.instance.CheckIsMissionIsDone(_currentIndex)&& !CGameData.instance.userData.missionIsDone[_currentIndex];
        
        if (isDone) {
            // 任务完成
            Debug.Log("isNewDone"+ _currentIndex);
            missionFinishAS[_currentIndex].StartPlay();
            
            missionFinishAS[_currentIndex].onSequenceComplete = MoveStar;
        }
        else {
            Debug.Log("isNewDone false"+_currentIndex);
            CheckMissionDone(_currentIndex + 1);
        }
    }

    private void MoveStar(CCAnimationSequence sequence) {
        Debug.Log("MoveStar" + _currentIndex);
        starMoveObj.gameObject.SetActive(true);
        starMoveObj.Reset();
           
        // The target is the star slot at currentStarNum, which is the count before this star is
        // added: with 1 star, slot 1 is the destination. The source adds the positions of the
        // icon, its parent and the panel to bring it into the same local space.
        starMoveObj.to = playerTag.stars[CGameData.instance.userData.currentStarNum].transform.localPosition + playerTag.transform.localPosition;
        starMoveObj.from = missionPanel.icons[_currentIndex].transform.localPosition + missionPanel.transform.localPosition + missionPanel.icons[_currentIndex].transform.parent.localPosition;

        starMoveObj.Play(true);
    }

    IEnumerator OnPlayFinish()
    {
        yield return new WaitForSeconds(2);
        CGameUI.instance.GoToPanel(EPanel.PT_Game_Over);
    }

    /// <summary>
    /// Recording happens here, after the flight, so the star count and missionIsDone change once
    /// per mission. Example: with 2 stars, finishing mission 0 makes 3 and the level-up runs, which
    /// leaves missions 1 and 2 unchecked in this pass.
    /// </summary>
    private void OnStarMoveFinish()
	{

        Debug.Log("_currentIndex:"+_currentIndex);
        if (_currentIndex < 0 || _currentIndex > 2) {
            return;
        }
        starMoveObj.gameObject.SetActive(false);
        CGameData.instance.userData.currentStarNum ++;
        CGameData.instance.userData.missionIsDone[_currentIndex] = true;

       
        if (CGameData.instance.userData.currentStarNum == 3)
        {
            Debug.Log("levelup");
            PlayerLevelUP();
       }
        else {
            CheckMissionDone(_currentIndex + 1);

        }
    }

    private void OnUpgradeAnimationGroupFinish(CCAnimationSequence sequence) {

        // Group 1 raises the level. Group 2 then shows the award for title rankLv - 1 and moves
        // the award panel's parent to z 10000 in world space.
        switch (sequence.currentIndex) { 
            case 1:
                CGameData.instance.LevelUP();
            break;
            case 2:
        awardPanel.SetAward(CGameData.instance.GetTitleData(CGameData.instance.userData.rankLv-1));
        awardPanel.transform.parent.position = new Vector3(0,0,10000);
            awardPanel.gameObject.SetActive(true);
            break;

        }
    }

    private void OnUpgradeAnimationSequenceFinish(CCAnimationSequence sequence) 
    {
        StartCoroutine("OnPlayFinish");
    }

    private void PlayerLevelUP()
    {
		CMusicManage.PlayOneShot(levelEffect);
        upgradeAS.onGroupComplete = OnUpgradeAnimationGroupFinish;
        upgradeAS.onSequenceComplete = OnUpgradeAnimationSequenceFinish;
        upgradeAS.StartPlay();

                // eventReceiver is cleared before the panel slides back, so the end of this
                // reverse tween does not call OnMissionMoveDone and restart the checks.
                missionPanel.tween.eventReceiver = null;
        missionPanel.tween.Reset();
        missionPanel.tween.Play(false);
        
    }

    /// <summary>
    /// 任务面板移动结束
    /// </summary>
    private void OnMissionMoveDone() {
        CheckMissionDone(0);
    }

    /// <summary>
    /// Each enable restarts from mission 0 and registers OnMissionMoveDone as the slide-in
    /// callback, so the checks begin only after the panel has arrived.
    /// </summary>
    protected override void disposeEnable()
    {
        base.disposeEnable();
        _currentIndex = 0;
        missionPanel.Activate(true);
        missionPanel.tween.callWhenFinished = "OnMissionMoveDone";
        missionPanel.tween.eventReceiver = gameObject;
        missionPanel.tween.Reset();
        missionPanel.tween.Play(true);

        TweenPosition tween = playerTag.GetComponent<TweenPosition>();
        tween.Reset();
        tween.Play(true);

    }

    protected override void disposeDisable()
    {
        awardPanel.gameObject.SetActive(false);
        base.disposeDisable();
    }
}
