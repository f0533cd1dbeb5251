// Stand-ins for the ads and social kit (ads, achievements, leaderboard, rating, feedback, sharing,
// native dialogs, analytics, store ids). They show no ads, give no rewards, print one line for what
// the real service would show or send, and keep the state the game reads back.
using System.Collections.Generic;
using UnityEngine;

public class AdsManager
{
	public static AdsManager mee = new AdsManager();

	public List<string> unlockedAchievements = new List<string>();

	public void HideGplus() { Debug.Log("Ads: sign-in button hidden"); }
	public void MenuAd(int level) { Debug.Log("Ads: menu ad for level " + level + " (no ad shown)"); }
	public void IngameAd(int level) { Debug.Log("Ads: in-game ad for level " + level + " (no ad shown)"); }
	public void LC_WITH_DELAY() { Debug.Log("Ads: level complete ad (no ad shown)"); }
	public void LF_WITH_DELAY() { Debug.Log("Ads: level failed ad (no ad shown)"); }

	public void UnlockAchivement(string id)
	{
		unlockedAchievements.Add(id);
		Debug.Log("Achievement unlocked: " + id);
	}

	public void ShowLeaderBoard() { Debug.Log("Play Games: leaderboard shown"); }
	public void ShowAchievements() { Debug.Log("Play Games: achievements shown"); }
	public void Authenticate() { Prime31.PlayGameServices.authenticate(); }

	public void PushLeaderBoardScore(int score)
	{
		Debug.Log("Play Games: leaderboard score " + score + " sent");
	}

	public void rateMeURL() { Application.OpenURL("https://example.com/store/app"); }
}

public class GameConfigs2015
{
	public static GameConfigs2015 mee = new GameConfigs2015();
	public static bool ShowAchievementsOnSignIn;
	public static bool ShowLeaderBoardsOnSignIn;

	public void sendGmailFeebBack(string subject, string body)
	{
		Application.OpenURL("mailto:feedback@example.com?subject=" + System.Uri.EscapeDataString(subject)
			+ "&body=" + System.Uri.EscapeDataString(body));
	}

	public static void moreGames() { Application.OpenURL("https://example.com/more-games"); }
	public static void shareNew() { Debug.Log("Share: https://example.com/game"); }
}

public class gameConfigs
{
	public static gameConfigs mee = new gameConfigs();
	public static bool IsSubscribePopupOpened;

	public string shareIconLink = "https://example.com/icon.png";
	public string gameName = "Example Game";
	public string description = "An example game.";

	public void Share(string link, string name, string description)
	{
		Debug.Log("Share: " + name + ", " + description + ", " + link);
	}
}

public class NativePopUp
{
	public static NativePopUp myScript = new NativePopUp();

	public void Show_Rate1() { Debug.Log("Native dialog shown: rate the game"); }
	public void UnLockAllLevels() { Debug.Log("Native dialog shown: unlock all levels"); }
}

public class Analytics
{
	public static Analytics gua = new Analytics();

	public void sendEventHit(string category, string action, string label, int value)
	{
		Debug.Log("Analytics event: " + category + ", " + action + ", " + label + ", " + value);
	}
}

public class PlusButtonsAPIExample
{
	public static PlusButtonsAPIExample mee = new PlusButtonsAPIExample();

	public static implicit operator bool(PlusButtonsAPIExample p) { return p != null; }

	public void ShoweButtons() { Debug.Log("Social buttons shown"); }
	public void HideButtons() { Debug.Log("Social buttons hidden"); }
}

public class GoogleMobileAdsDemoScript
{
	public static GoogleMobileAdsDemoScript myScript = new GoogleMobileAdsDemoScript();

	public int SelectedRewardVideoType;

	public void ShowRewardBasedVideo()
	{
		Debug.Log("Ads: reward video " + SelectedRewardVideoType + " not shown, no reward");
	}
}

public static class InAppPurchaseManager
{
	public static string[] allSkus = {
		"no_ads", "unlock_all_vehicles", "unlock_all_levels_and_vehicles", "unlock_all_levels", "starter_pack",
		"coins_pack_1", "coins_pack_2", "coins_pack_3", "coins_pack_4", "coins_pack_5"
	};
}
