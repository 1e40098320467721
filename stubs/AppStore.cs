// Stand-in for the app store's in-app purchases: it answers unpaid; only a test's own call may mark a product bought.
using System.Collections.Generic;

public static class AppStore
{
	static HashSet<string> comprati = new HashSet<string>();

	public static bool IsPurchased(string prodotto) { return comprati.Contains(prodotto); }

	/// <summary>For tests only: no start, scene or setting calls it.</summary>
	public static void TestSetPurchased(string prodotto) { comprati.Add(prodotto); }

	internal static void Azzera() { comprati.Clear(); }
}
