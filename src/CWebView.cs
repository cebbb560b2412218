using UnityEngine;
using Kogarasi.WebView;

class WebViewCallbackTest : IWebViewCallback {
	public void onLoadStart(string url) {
		Debug.Log("call onLoadStart : " + url);
	}
	public void onLoadFinish(string url) {
		Debug.Log("call onLoadFinish : " + url);
		CWebView.instance.isShow = true;
		CWebView.instance.webview.SetVisibility(true);
	}
	public void onLoadFail(string url) {
		Debug.Log("call onLoadFail : " + url);
	}
	public void onLoadNewURL(string url) {
		Debug.Log("call onLoadNewURL : " + url);
	}
}

public class CWebView : MonoBehaviour {

	public static CWebView instance;

	private WebViewCallbackTest m_callback;

	public WebViewBehavior webview = null;

	public bool isShow = false;

	void Awake(){
		instance = this;
	}

	// Use this for initialization
	void Start () {
		m_callback = new WebViewCallbackTest();
	}
	
	// Update is called once per frame
	void Update () {
		if (CActivityManage.instance.logintOrReward.isLogin) {

			string phoneNum = string.Empty; 
			#if UNITY_ANDROID && !UNITY_EDITOR
			using (AndroidJavaClass jc = new AndroidJavaClass ("com.branenor.helper.CHelper")) {
				phoneNum = jc.CallStatic<string> ("getNativePhoneNumber");
			}
			#endif
			if(CGameData.instance.netWorkConfig != null)
			{
				string activityPage = (string)CGameData.instance.netWorkConfig["activty"];
				if(!string.IsNullOrEmpty(activityPage))
				{
					if (string.IsNullOrEmpty (phoneNum)) {
						LoadWEB ("http://" + CNetWorkWebservice.instance.serverAddress + "/html/" + activityPage + "_invalid.html");
					} else {
						LoadWEB ("http://" + CNetWorkWebservice.instance.serverAddress + "/html/" + activityPage + ".html");
					}
				}
				enabled = false;
			}
		}
	}

	public void HidWeb(){
		if (isShow) {
			this.webview.SetVisibility (false);
			isShow = false;
		}
	}

	public void LoadWEB(string url){
		if (this.webview != null) {
			isShow = true;
			this.webview.ClearCache ();
			this.webview.LoadURL(url);
			this.webview.setCallback(this.m_callback);
		}
	}
	
}
