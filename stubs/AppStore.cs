// Stand-in for the app store's in-app purchases: it answers unpaid; only a test's own call may mark a product bought.
using System.Collections.Generic;

public static class AppStore
{
	static HashSet<string> comprati = new HashSet<string>();

	public static bool IsPurchased(string prodotto) { return comprati.Contains(prodotto); }

	/// <summary>For tests only: no start, scene or setting calls it. It outlasts a scene's loading, so a test sets it
	/// back when done.</summary>
	public static void TestSetPurchased(string prodotto, bool comprato)
	{
		if (comprato) comprati.Add(prodotto);
		else comprati.Remove(prodotto);
	}
}
