/*
 * Shows stored route directions in a WebView, plus a splash launcher. When the fragment's view is
 * created, it reads four settings from the host activity's database at the same time, puts them
 * into an HTML page that uses local asset stylesheets and scripts, and loads that page. The splash
 * activity opens the main activity at once, and NoHistory keeps it off the back stack.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Xamarin.ActionbarSherlockBinding.App;
using Android.Webkit;
using Newtonsoft.Json;
using System.Net.Http;

namespace GallaZa
{
/*
	This class will load the stored route results from the database and load the 
	HTML format display to the webview object accordingly. 
 */
	public class DirectionsFragment : SherlockFragment
	{
		/// <summary>
		/// This is null when the fragment is hosted by another activity type.
		/// </summary>
		private DatabaseActivity DatabaseActivity 
		{
			get { return Activity as DatabaseActivity; }
		}
		public DirectionsFragment ()
		{
		}

		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var webView = inflater.Inflate (Resource.Layout.DirectionsFragment, container, false) as WebView;

			// A plain WebViewClient keeps link navigation inside this WebView.
			webView.SetWebViewClient (new WebViewClient ());
			// The page's jQuery and Bootstrap scripts need JavaScript enabled.
			webView.Settings.JavaScriptEnabled = true;
			// The view is returned before the async load finishes, and the page appears later.
			LoadDirections (webView);
			return webView;
		}

		async void LoadDirections (WebView webView)
		{
			try
			{
				DataAccess db = DatabaseActivity.Database;
				if (webView != null && db != null) 
				{
					// While the dirty flag is set, the WebView stays empty.
					if (await db.DirtySetting)
					{
						return;
					}

					var getResult = db.DirectionsSetting;
					var getCopyright = db.CopyrightsSetting;
					var getMiles = db.MilesSetting;
					var getMinutes = db.MinutesSetting;
					// Every task has finished after this, so reading .Result below does not block.
					await Task.WhenAll (getResult, getCopyright, getMiles, getMinutes);
					string result = String.Format (
						"<HTML><HEAD><META http-equiv=\"Content-Type\" content=\"text/html;charset=utf-8\"><LINK rel=\"stylesheet\" type=\"text/css\" href=\"bootstrap.min.css\" /><LINK rel=\"stylesheet\" type=\"text/css\" href=\"style.css\" /><script src=\"jquery.min.js\"></script><script src=\"bootstrap.min.js\"></script></HEAD><BODY><div class=\"content\"><div class=\"totals\"><p>Total Distance: <b>{2} miles</b></p><p>Total Duration: <b>{3} minutes</b></p></div><div class=\"info\"><div class=\"tabs\"><div id=\"tab-content\"><div class=\"result\">{0}<ul class=\"copyright\"><li><b>Copyright(s):</b></li>{1}</ul></div></div></div></div></div></BODY></HTML>",
						getResult.Result, getCopyright.Result, getMiles.Result, getMinutes.Result
					);

					// The base URL lets relative links such as style.css load from the app's
					// assets folder.
					webView.LoadDataWithBaseURL ("file:///android_asset/", result, /*mimeType:*/ "text/html", /*encoding:*/ "utf-8", /*historyUrl:*/ null);
				}
			}
			catch (Exception)
			{
				// Any failure leaves the page blank without telling the user.
				return;
			}
		}
	}

	[Activity (Theme = "@style/Theme.Splash", MainLauncher = true, NoHistory = true)]
	public class SplashActivity : Activity
	{
		public SplashActivity ()
		{
		}
		
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			StartActivity (typeof (MainActivity));
		}
		
	}
}
