// Stand-in for the app's Android activity (ads and Google sign-in). It shows no ad and signs no one
// in: each call is recorded with its arguments, in order, for the example and the tests to read.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace com.games.apps.main
{
	public class MainPanelActivity
	{
		public static MainPanelActivity ctx = new MainPanelActivity();
		public List<string> calls = new List<string>();
		public bool loggedIn;
		public int interval;

		void Log(string args = "", [CallerMemberName] string method = null) { calls.Add(method + "(" + args + ")"); }

		public void hideAds(bool hide) { Log(hide.ToString()); }
		public void IntializeIntertital() { Log(); }
		public void setBuildForGplay(string build) { Log(build); }
		public void intailizeGPlusText(string color, string text, int size) { Log(color + "," + text + "," + size); }
		public void intailizeGPlusButton(int a, int b, int c) { Log(a + "," + b + "," + c); }
		public void hideplusOneButton(bool hide) { Log(hide.ToString()); }
		public bool isLogin() { Log(); return loggedIn; }
		public void onSignInButtonClicked() { Log(); }
		public void hideSplashView() { Log(); }
		public void set_AppId(string appId) { Log(appId); }
		public void exit_Activity() { Log(); }
		public int getInterval() { Log(); return interval; }
		public void loadInterstital(bool alternate) { Log(alternate.ToString()); }
	}
}
