using UnityEngine;

/// <summary>
/// Tells the state machines whether the full version is bought.
/// </summary>
public class sc_version_manager : MonoBehaviour {

	public bool paid;

	void Awake () {
		// chiesto allo store una volta sola, prima che le macchine a stati lo leggano
		paid = AppStore.IsPurchased("full_version");
	}
}
