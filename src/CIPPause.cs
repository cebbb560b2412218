/*
 * Pause panel. Enabling it sets timeScale to 0 and fills the best scores and distances from
 * rankingList; disabling it restores timeScale to 1. OnRecover hides the panel and starts a
 * three-second countdown that Update runs on real time before calling gamePlayPanel.OnRecover.
 */
using UnityEngine;

public class CIPPause : CUIPanel {
    
    public Transform panel;
    public UILabel countDownTag;
    public CIPGamePlay gamePlayPanel;
    
    public UILabel[] rankLabels;
    public UILabel[] rankDistanceLabels;
    void Start () {
	}

    private float _coutDown;

    void Update () {
        if (_coutDown > 0) {
            if (countDownTag.animation.isPlaying) {
                // With timeScale at 0 the animation does not advance by itself, so its time is
                // moved forward by real time.
                countDownTag.animation[countDownTag.animation.clip.name].time += CGameData.instance.realTime.realTimeDelta;
            }
            _coutDown -= CGameData.instance.realTime.realTimeDelta;
            if (_coutDown <= 0) {
                gamePlayPanel.OnRecover();
            }
            // Shows the remaining whole seconds rounded up: 2.4 gives "3" and 0.3 gives "1". Each
            // change of value replays the label's animation.
            string current = ((int) (_coutDown + 1)).ToString();
            if (current != countDownTag.text) {
                countDownTag.text = current;
                countDownTag.animation.Rewind();
                countDownTag.animation.Play();
                
            }

        }
	}

    void OnRecover() {
        _coutDown = 3f;
        panel.gameObject.SetActive(false);
        countDownTag.gameObject.SetActive(true);
    }

    void OnDisable() {
        Time.timeScale = 1;
    }

    void OnEnable() {
        Time.timeScale = 0;
        panel.gameObject.SetActive(true);
        countDownTag.gameObject.SetActive(false);
        for (int i = 0; i < rankLabels.Length; i++) {
            rankLabels[i].text = CGameData.instance.userData.rankingList[i].score.ToString();
            rankDistanceLabels[i].text = CGameData.instance.userData.rankingList[i].distance.ToString();
        }
    }
}
