using UnityEngine;

public class SYDEDEXUpgradeItem : MonoBehaviour {

	/// <summary>
	/// CDUpgradeItem的数据
	/// </summary>
	[System.Serializable]
	public class CDUpgradeItemData{
		
		/// <summary>
		/// The lv tag. lv下写成中的一个标志物
		/// </summary>
		public GameObject lvTag;

		/// <summary>
		/// 属性lv的描述
		/// </summary>
		public string lvDescribe;

		/// <summary>
		/// 购买所需费用
		/// </summary>
		public int price;
	}
	
	/// <summary>
	/// The p describe. 属性描述(UI组件)
	/// </summary>
	public UILabel pDescribe;
	
	/// <summary>
	/// The p price. 购入所需价格(UI组件)
	/// </summary>
	public SYDEDEXCoin pPrice;
	
	/// <summary>
	/// 购入按钮
	/// </summary>
	public GameObject pBuyBtn;
	
	/// <summary>
	/// 属性的类型
	/// </summary>
	public EUpgradeType type;

	/// <summary>
	/// 属性lv级的数据表
	/// </summary>
	public CDUpgradeItemData[] itemData;

	/// <summary>
	/// lv 属性的当前值
	/// </summary>
	private int _currentLv;

	// Use this for initialization
	void Start () {
		// -1 never matches a real level, so the first SetLv call always refreshes the display.
		_currentLv = -1;
		//读取属性的值
		SetLv (CGameData.instance.userData.upgradeItem [(int)type]);
	}
	
	// Update is called once per frame
	void Update () {
		//更新属性的值
		SetLv (CGameData.instance.userData.upgradeItem [(int)type]);
	}
	
	/// <summary>
	/// 根据lv的大小 来设置属性的值
	//判断的依据在CGameData.instance.userData.upgradeItem.下
	/// </summary>
	/// <param name="lv">属性的lv值.</param>
	public void SetLv(int lv){
		
		//如果lv与私有的lv值不相同，则进行属性的设置工作
		if (_currentLv != lv) {
			//刷新lv标志物的显示状态
			for(int i = 0; i < itemData.Length;++i){
				// Tags for levels up to and including lv are shown. With lv 2, tags 0, 1 and 2 are
				// active.
				if(itemData[i].lvTag != null){
					//小于等于选定的lv都显示
					itemData[i].lvTag.SetActive (i <= lv);
				}
			}

			//当前为多语言化的对象时，读取多语言
			UILocalize uiloc = pDescribe.GetComponent<UILocalize>();
			if(uiloc != null){
				// lv must lie in 0 to itemData.Length-1, because it indexes itemData directly.
				uiloc.Localize(itemData [lv].lvDescribe);
			}
			else{
				pDescribe.text = itemData [lv].lvDescribe;
			}
			
			pPrice.label.text = itemData [lv].price.ToString ();
			
			// Caching lv makes the per-frame calls from Update cheap until the level changes.
			_currentLv = lv;
			
			//最完满的状态不显示
			if (lv == itemData.Length - 1) {				
				// At the last level the price and the buy button are hidden. Nothing in this
				// method shows them again.
				pPrice.gameObject.SetActive (false);
				pBuyBtn.SetActive (false);
			}
		}
	}
	
	/// <summary>
	/// 属性升级按钮的回调函数
	/// </summary>
	void OnBuy(){
		//向界面管理发出请求
		CGameUI.instance.OnBuyUpgrade (this);
	}
}
