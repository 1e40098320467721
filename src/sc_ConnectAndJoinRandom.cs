using UnityEngine;

/// <summary>
/// Connects through Photon and joins a random open room, or creates one when there is none.
/// OnJoinedRoom then reaches the mainframe through Photon's own broadcast.
/// </summary>
public class sc_ConnectAndJoinRandom : Photon.MonoBehaviour
{
	public GameObject mainframe;	// lo mette il mainframe

	void Start()
	{
		PhotonNetwork.ConnectUsingSettings("1.0");
	}

	void OnConnectedToMaster()
	{
		Debug.Log("^^^^^^^^^^ connesso al master, cerco una stanza");
		PhotonNetwork.JoinRandomRoom();
	}

	void OnPhotonRandomJoinFailed()
	{
		Debug.Log("^^^^^^^^^^ nessuna stanza libera, ne creo una");
		PhotonNetwork.CreateRoom(null);
	}
}
