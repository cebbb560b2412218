/*
 * Fills a leaderboard grid with one row per entry. When CGameData reports a network the rows come
 * from ranking requests to CNetWorkManage; otherwise they come from the local rankingList. Rows
 * live in _itemList and are reused by index across refreshes. OnRequestResult creates any missing
 * rows and destroys surplus ones, while the offline fill only adds rows. Awake must create the
 * list before OnEnable uses it, and the same online/offline flag decides which header objects are
 * shown.
 */
using UnityEngine;
using System.Collections.Generic;
public class CIPHighscore : CUIPanel {
    public SYDEDEXPlayerInfoItem selfItemTemplate;
    public SYDEDEXPlayerInfoItem itemTemplate;
  
	public GameObject friendBtn;
	public GameObject missionBtn;
	public GameObject optionBtn;

    public UIGrid grid;
    // 展示其他玩家的信息
    public SYDEDEXPlayerInfoItem selectInfoItem;
 	
    // 分数信息列表
    private List<CDPlayerInfo> _playerInfos;
	
    public GameObject []tags;
    public GameObject pahangbangText;
	private List<SYDEDEXPlayerInfoItem> _itemList;
    private bool _isProcessing ;
    /// <summary>
    /// Awake runs before OnEnable, so the list exists by the time the first refresh reads it.
    /// </summary>
    private void Awake() {
        _itemList = new List<SYDEDEXPlayerInfoItem>();
    }

    /// <summary>
    /// On the first activation OnEnable runs before Start. When online, it has already sent a (1,
    /// 10) request, and this adds a (-1, 5) request, so the rows show whichever result is handled
    /// last. Offline, the friend button is hidden and the other two buttons move to fixed x
    /// positions, keeping their y and z.
    /// </summary>
    void Start() {
        if (CGameData.instance.isNetWork) {
            ChanageToSelf(true);
        }
        else {
			friendBtn.SetActive(false);
			missionBtn.transform.localPosition = new Vector3(-122.5923f,missionBtn.transform.localPosition.y,missionBtn.transform.localPosition.z);
			optionBtn.transform.localPosition = new Vector3(121.8607f,optionBtn.transform.localPosition.y,optionBtn.transform.localPosition.z);

        }
    }

    /// <summary>
    /// Both request helpers clear every row first. The grid stays empty until a result arrives, and
    /// it stays empty for good when offline or when isValue is false.
    /// </summary>
    private void ChanageToNetWork(bool isValue) {
        ClearItem();
        if (isValue && CGameData.instance.isNetWork) {
            CNetWorkManage.instance.RequestRanking(OnRequestResult,1, 10);
        }
    }

    private void ChanageToSelf(bool isValue) {
        ClearItem();
        if (isValue && CGameData.instance.isNetWork) {
            CNetWorkManage.instance.RequestRanking(OnRequestResult, -1, 5);
        }
    }

    /// <summary>
    /// Destroys each row's GameObject and empties the list, so the next fill starts building from
    /// index 0.
    /// </summary>
    private void ClearItem() {
        for (int i = 0; i < _itemList.Count; i++) {
            Destroy(_itemList[i].gameObject);
        }
        _itemList.Clear();
    }

    /// <summary>
    /// Row i is reused if it exists; otherwise it is built from itemTemplate under the grid at y =
    /// -80 * i. Each label is written only if the row has it. Example: with 5 rows shown and 2
    /// infos returned, rows 0 and 1 are rewritten and the trimming loop then removes rows 4, 3 and
    /// 2 from the end.
    /// </summary>
    private void OnRequestResult(CDPlayerInfo[] infos, int ranking) {
        SYDEDEXPlayerInfoItem pInfo = null;
        for (int i = 0; i < infos.Length; i++ ) {
            pInfo = null;
            if (i >= _itemList.Count) {
                pInfo = NGUITools.AddChild(grid.gameObject, itemTemplate.gameObject).GetComponent<SYDEDEXPlayerInfoItem>();
                pInfo.gameObject.SetActive(true);
                pInfo.transform.parent = grid.transform;
                pInfo.transform.localPosition = new Vector3(0,-80 * i,0);
                _itemList.Add(pInfo);
            }
            else {
                pInfo = _itemList[i];
            }
            if(pInfo.scoreLabel!=null)
            pInfo.scoreLabel.text = infos[i].score.ToString();
			if(pInfo.distanceLabel != null)
            pInfo.distanceLabel.text = infos[i].sigDistance.ToString();
			if(pInfo.nameLabel != null)
            pInfo.nameLabel.text = infos[i].name;
			if(pInfo.rankLabel != null)
            pInfo.rankLabel.text = infos[i].ranking.ToString()+"."+infos[i].name;
            // Highlights the row whose id equals this device's ID.
            pInfo.SetSelf(infos[i].id == CGameData.instance.userData.deviceID);
        }

        // 删除多余条目
        for (int i = _itemList.Count-1; i >= infos.Length; i--) {
            Destroy(_itemList[i].gameObject);
            _itemList.RemoveAt(i);
        }
    }
	/// <summary>
	/// Online, this only sends a (1, 10) request, and the rows are filled when its result arrives.
	/// Offline, rows come from selfItemTemplate and are numbered i + 1 through SetRanking. A null
	/// entry on a row that already exists shows zero distance and zero score and keeps its previous
	/// rank.
	/// </summary>
	void OnEnable () {
		if(CGameData.instance.isNetWork)
		{
	        CNetWorkManage.instance.RequestRanking(OnRequestResult, 1, 10);
		}
		else
		{
			// Offline rows are spaced 95 units apart. A null entry that would need a new row ends
			// the fill at that point.
			for (int i = 0; i < CGameData.instance.userData.rankingList.Length; i++)
			{
				SYDEDEXPlayerInfoItem pInfo = null;
				CDGameResult result = CGameData.instance.userData.rankingList[i];
				if (i >= _itemList.Count) {
					if(result == null)
					{
						break ;
					}
					pInfo = NGUITools.AddChild(grid.gameObject, selfItemTemplate.gameObject).GetComponent<SYDEDEXPlayerInfoItem>();
					pInfo.gameObject.SetActive(true);
					pInfo.transform.parent = grid.transform;
					pInfo.transform.localPosition = new Vector3(0,-95 * i,0);
					_itemList.Add(pInfo);
				}
				else {
					pInfo = _itemList[i];
				}
				if(result == null)
				{
					pInfo.distanceLabel.text = "0";
					pInfo.scoreLabel.text = "0";
				}
				else
				{
					pInfo.SetRanking(i+1);
					pInfo.distanceLabel.text = result.distance.ToString();
					pInfo.scoreLabel.text = result.score.ToString();
				}

			}
		}
		// Tags are shown only online, and pahangbangText only offline.
		foreach(GameObject go in tags)
		{
			go.SetActive(CGameData.instance.isNetWork);
		}
		pahangbangText.SetActive(!CGameData.instance.isNetWork);
	}
    private void CreateSingleItem(int index,CDGameResult result) {
    }

    private void CreateOtherUserItem(int index, CDPlayerInfo playerInfo) {

    }
	 
    void Update() {
    }

    /// <summary>
    /// Receives the clicked row. Objects without a SYDEDEXPlayerInfoItem are ignored; otherwise
    /// their playerInfo is copied into selectInfoItem.
    /// </summary>
    public void OnSelectPlayerInfo(GameObject selecter) {
        SYDEDEXPlayerInfoItem item = selecter.GetComponent<SYDEDEXPlayerInfoItem>();
        if (item != null) {
            selectInfoItem.playerInfo = item.playerInfo;
        }
    }	
}
