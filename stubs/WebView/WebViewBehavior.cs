// Stand-in for the Kogarasi web view: LoadURL fetches the page over HTTP and reports to the callback on the main thread.
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;

namespace Kogarasi.WebView
{
	public interface IWebViewCallback
	{
		void onLoadStart(string url);
		void onLoadFinish(string url);
		void onLoadFail(string url);
	}

	public class WebViewBehavior : MonoBehaviour
	{
		static readonly HttpClient http = new HttpClient();
		IWebViewCallback mCallback;
		Task<string> mLoad;
		string mUrl;
		bool mStarted;

		public bool visible { get; private set; }
		/// <summary>The page last loaded.</summary>
		public string page { get; private set; }

		public void setCallback(IWebViewCallback callback) { mCallback = callback; }
		public void SetVisibility(bool visibility) { visible = visibility; }
		public void ClearCache() { page = null; }

		public void LoadURL(string url)
		{
			mUrl = url;
			mStarted = false;
			mLoad = http.GetStringAsync(url);
		}

		void Update()
		{
			if (mLoad == null || mCallback == null) return;
			if (!mStarted) { mStarted = true; mCallback.onLoadStart(mUrl); }
			if (!mLoad.IsCompleted) return;
			Task<string> load = mLoad;
			mLoad = null;
			if (load.Status == TaskStatus.RanToCompletion) { page = load.Result; mCallback.onLoadFinish(mUrl); }
			else mCallback.onLoadFail(mUrl);
		}
	}
}
