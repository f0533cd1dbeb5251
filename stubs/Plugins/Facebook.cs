// Stand-ins for the Facebook SDK (FB) and its menu helper (FBMainMenu): login and logout are local,
// a share prints one line.
using UnityEngine;

public static class FB
{
	public static bool IsLoggedIn { get; private set; }

	public static void Login(string scope, System.Action callback)
	{
		IsLoggedIn = true;
		Debug.Log("Facebook: logged in (" + scope + ")");
		if (callback != null) callback();
	}

	public static void Logout()
	{
		IsLoggedIn = false;
		Debug.Log("Facebook: logged out");
	}
}

public class FBMainMenu
{
	public delegate void LoggedIn(bool isLoggedIn);
	public static event LoggedIn LoggedInEvent;

	public static bool IsFBPopupOpened;
	public static bool IsShareOnLoggedIn;
	public static bool OpenPopupOnLoggedIn;
	public static bool ShoouldShowScores;

	public static FBMainMenu Instance = new FBMainMenu();

	// Runs when FBLoginButton first touches this class.
	static FBMainMenu()
	{
		FBLoginButton.LoginEvent += OnLoginEvent;
	}

	static void OnLoginEvent()
	{
		// The button raises the same event to disconnect when already logged in.
		if (FB.IsLoggedIn)
		{
			FB.Logout();
			if (LoggedInEvent != null) LoggedInEvent(false);
			return;
		}
		FB.Login("public_profile,email", null);
		if (LoggedInEvent != null) LoggedInEvent(true);
		if (IsShareOnLoggedIn)
		{
			IsShareOnLoggedIn = false;
			Instance.ShareLevelComplete();
		}
	}

	public void ShareLevelComplete()
	{
		Debug.Log("Facebook: shared the level result, https://example.com/game");
	}

	public void InviteShare()
	{
		Debug.Log("Facebook: sent an invite, https://example.com/game");
	}
}
