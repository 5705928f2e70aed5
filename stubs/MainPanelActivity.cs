// Stand-in for the game's Android side, com.games.apps.main.MainPanelActivity: ads, sign-in and the
// leaderboard. No device, ad or sign-in service here: each call prints `android: NAME(ARGS)`.
using System.Linq;
using UnityEngine;

namespace com.games.apps.main
{
	public class MainPanelActivity
	{
		public static MainPanelActivity ctx = new MainPanelActivity();
		/// <summary>What getInterval answers: the host's ad interval setting.</summary>
		public static int interval = 2;

		static void Say(string name, params object[] args)
		{
			Host.Print("android: " + name + "(" + string.Join(", ", args.Select(a => a is bool b ? (b ? "true" : "false") : a)) + ")");
		}

		public void hideAds(bool hide) { Say(nameof(hideAds), hide); }
		public void IntializeIntertital() { Say(nameof(IntializeIntertital)); }
		public void setBuildForGplay(string build) { Say(nameof(setBuildForGplay), build); }
		public void intailizeGPlusButton(int size, int x, int y) { Say(nameof(intailizeGPlusButton), size, x, y); }
		public void intailizeGPlusText(string color, string text, int size) { Say(nameof(intailizeGPlusText), color, text, size); }
		public void hideplusOneButton(bool hide) { Say(nameof(hideplusOneButton), hide); }
		public void hideSplashView() { Say(nameof(hideSplashView)); }
		public void set_AppId(string appId) { Say(nameof(set_AppId), appId); }
		public void onSignInButtonClicked() { Say(nameof(onSignInButtonClicked)); }
		public void loadInterstital(bool alternate) { Say(nameof(loadInterstital), alternate); }
		public void setAdLayout(int x, int y) { Say(nameof(setAdLayout), x, y); }
		public void submitScoreOnGBoard(int score, string board) { Say(nameof(submitScoreOnGBoard), score, board); }

		/// <summary>No one is signed in here.</summary>
		public bool isLogin() { Say(nameof(isLogin)); return false; }
		public int getInterval() { Say(nameof(getInterval)); return interval; }
		/// <summary>Ends the run.</summary>
		public void exit_Activity() { Say(nameof(exit_Activity)); Host.Exited = true; }
	}
}
