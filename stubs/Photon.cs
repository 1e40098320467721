// Stand-in for Photon (PUN) and its cloud, a game's server: one player in this process, rooms kept in memory,
// callbacks sent at once to the scene's behaviours as PUN sends them.
using System.Collections.Generic;
using UnityEngine;

namespace Photon
{
	public class MonoBehaviour : UnityEngine.MonoBehaviour
	{
		public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
	}
}

public enum PeerState { Uninitialized, ConnectedToMaster, Joined, Disconnected }

public class PhotonPlayer
{
	public int ID;
	public PhotonPlayer(int id) { ID = id; }
	public bool isMasterClient { get { return PhotonNetwork.isMasterClient; } }
}

public class Room
{
	public string name;
	public bool open = true;
}

public class PhotonView : UnityEngine.MonoBehaviour
{
	/// <summary>The player who owns this object; 0 for a scene object.</summary>
	public int ownerId;
	public bool isMine
	{
		get { return PhotonNetwork.offlineMode || ownerId == PhotonNetwork.player.ID || ownerId == 0 && PhotonNetwork.isMasterClient; }
	}
}

public static class PhotonNetwork
{
	public static bool offlineMode;
	public static PhotonPlayer player = new PhotonPlayer(1);
	public static Room room;
	public static PeerState connectionStateDetailed;
	static List<Room> stanze = new List<Room>();
	static List<GameObject> istanziati = new List<GameObject>();

	/// <summary>Alone in the room, this player is its master.</summary>
	public static bool isMasterClient { get { return offlineMode || room != null; } }

	internal static void Azzera()
	{
		offlineMode = false; room = null; connectionStateDetailed = PeerState.Uninitialized;
		stanze.Clear(); istanziati.Clear();
	}

	static void Avvisa(string callback)
	{
		foreach (GameObject g in Motore.oggetti.ToArray()) g.SendMessage(callback);
	}

	public static bool ConnectUsingSettings(string versione)
	{
		connectionStateDetailed = PeerState.ConnectedToMaster;
		Avvisa("OnConnectedToMaster");
		return true;
	}

	/// <summary>Joins an open room if there is one, else fails.</summary>
	public static bool JoinRandomRoom()
	{
		Room libera = stanze.Find(r => r.open);
		if (libera == null) { Avvisa("OnPhotonRandomJoinFailed"); return false; }
		Entra(libera);
		return true;
	}

	public static bool CreateRoom(string nome)
	{
		Room nuova = new Room { name = nome ?? "room" + (stanze.Count + 1) };
		stanze.Add(nuova);
		Avvisa("OnCreatedRoom");
		Entra(nuova);
		return true;
	}

	static void Entra(Room r)
	{
		room = r;
		connectionStateDetailed = PeerState.Joined;
		Avvisa("OnJoinedRoom");
	}

	/// <summary>The prefab of that name, owned by this player.</summary>
	public static GameObject Instantiate(string prefab, Vector3 posizione, Quaternion rotazione, int gruppo)
	{
		GameObject originale = (GameObject)Resources.Load(prefab);
		// The owner is known before the copy wakes, as in PUN.
		foreach (PhotonView v in originale.GetComponentsInChildren<PhotonView>(true)) v.ownerId = player.ID;
		GameObject g = (GameObject)Object.Instantiate(originale, posizione, rotazione);
		istanziati.Add(g);
		return g;
	}

	public static void DestroyAll()
	{
		foreach (GameObject g in istanziati) Object.Destroy(g);
		istanziati.Clear();
	}

	/// <summary>Leaves the room, which empties and closes with its only player gone.</summary>
	public static void Disconnect()
	{
		stanze.Remove(room);
		room = null;
		offlineMode = false;
		connectionStateDetailed = PeerState.Disconnected;
		Avvisa("OnDisconnectedFromPhoton");
	}
}
