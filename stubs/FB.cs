// Stand-in for the Facebook sign-in service: there is no account here, so a login is refused unless a test gives one.
using UnityEngine;

public static class FB
{
	/// <summary>The account a login signs into; only a test's own call sets it.</summary>
	public static string account;
	public static bool IsLoggedIn;

	public static void Init() { Debug.Log("[sign-in] init"); }

	public static bool Login()
	{
		IsLoggedIn = account != null;
		Debug.Log(IsLoggedIn ? "[sign-in] logged in as " + account : "[sign-in] login refused: no account");
		return IsLoggedIn;
	}
}
