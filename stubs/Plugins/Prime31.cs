// Stand-ins for the Prime31 plugins: Play Games sign-in (signs in and out locally and raises the
// plugin's events) and Google billing (always answers unpaid: nothing is ever granted).
using UnityEngine;

namespace Prime31
{
	public static class PlayGameServices
	{
		static bool signedIn;

		public static bool isSignedIn() { return signedIn; }

		public static void authenticate()
		{
			signedIn = true;
			Debug.Log("Play Games: signed in as player@example.com");
			GPGManager.RaiseAuthenticationSucceeded("player@example.com");
		}

		public static void signOut()
		{
			signedIn = false;
			Debug.Log("Play Games: signed out");
			GPGManager.RaiseUserSignedOut();
		}
	}

	public static class GPGManager
	{
		public static event System.Action<string> authenticationSucceededEvent;
#pragma warning disable 0067 // a local sign-in never fails
		public static event System.Action<string> authenticationFailedEvent;
#pragma warning restore 0067
		public static event System.Action userSignedOutEvent;

		internal static void RaiseAuthenticationSucceeded(string player)
		{
			if (authenticationSucceededEvent != null) authenticationSucceededEvent(player);
		}

		internal static void RaiseUserSignedOut()
		{
			if (userSignedOutEvent != null) userSignedOutEvent();
		}
	}
}

/// <summary>Billing stand-in: every purchase is refused, so nothing is granted.</summary>
public static class GoogleIAB
{
	public static void purchaseProduct(string sku)
	{
		Debug.Log("Billing: purchase of " + sku + " refused, not paid; nothing granted");
	}
}
