// Plain stand-in for Photon PUN and its cloud. Offline mode runs RPCs here at once. Online, a one-client room takes
// the cloud's place: the host joins it as the master (player 1), a second player can join, views have owners, RPCs to
// All run here, those to All or Others are kept and printed as sent to the other client, and views owned here are
// serialized each network tick. Nothing arrives from the other client.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

[AttributeUsage(AttributeTargets.Method)]
public class RPC : Attribute { }

public enum PhotonTargets { All, Others, MasterClient, AllBuffered, OthersBuffered, AllViaServer }

public struct PhotonMessageInfo { }

public class PhotonPlayer { }

public class PhotonStream
{
	public readonly bool isWriting;
	readonly List<object> data = new List<object>();
	public PhotonStream(bool isWriting) { this.isWriting = isWriting; }
	public void SendNext(object obj) { data.Add(obj); }
	public object ReceiveNext()
	{
		object o = data[0];
		data.RemoveAt(0);
		return o;
	}
}

public class PhotonView : UnityEngine.MonoBehaviour
{
	// 0: a scene object, the master's.
	public int ownerId;
	public bool isMine
	{
		get { return PhotonNetwork.offlineMode || (ownerId == 0 ? PhotonNetwork.isMasterClient : ownerId == PhotonNetwork.localPlayer); }
	}

	/// <summary>
	/// Only sets the owner here; PUN also tells the other clients of the change.
	/// </summary>
	public void TransferOwnership(int newOwnerId) { ownerId = newOwnerId; }

	public void RPC(string methodName, PhotonTargets target, params object[] parameters)
	{
		// A non-master's RPC to MasterClient is dropped here; in PUN it is delivered to the
		// master.
		if (target == PhotonTargets.MasterClient && !PhotonNetwork.isMasterClient) return;
		if (target != PhotonTargets.MasterClient && !PhotonNetwork.offlineMode) PhotonNetwork.Send(methodName);
		if (target == PhotonTargets.Others || target == PhotonTargets.OthersBuffered) return;
		foreach (UnityEngine.MonoBehaviour b in gameObject.components.OfType<UnityEngine.MonoBehaviour>().ToList())
			for (Type t = b.GetType(); t != null; t = t.BaseType)
			{
				MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == methodName && x.IsDefined(typeof(RPC), false) && x.GetParameters().Length == parameters.Length);
				if (m == null) continue;
				m.Invoke(b, parameters);
				return;
			}
		UnityEngine.Debug.Log("RPC method " + methodName + " not found");
	}
}

public static class PhotonNetwork
{
	public static bool offlineMode;
	internal const int localPlayer = 1;
	static readonly List<int> players = new List<int>();
	static int frames;
	// The prefabs that PhotonNetwork.Instantiate finds by name, as Unity's Resources folder would hold them.
	public static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
	// The RPCs sent to the other client, in order.
	public static readonly List<string> sent = new List<string>();

	public static bool isMasterClient { get { return offlineMode || (players.Count > 0 && players[0] == localPlayer); } }
	// The players online on the server outside this room; countOfPlayers counts all online, playerList this room's.
	public static int playersElsewhere;
	public static int countOfPlayers { get { return players.Count + playersElsewhere; } }
	public static PhotonPlayer[] playerList { get { return players.Select(p => new PhotonPlayer()).ToArray(); } }

	// The host joins the room as its master, player 1.
	public static void JoinRoomAsMaster()
	{
		offlineMode = false;
		players.Clear();
		players.Add(localPlayer);
		sent.Clear();
		Engine.FrameEnded -= Tick;
		Engine.FrameEnded += Tick;
	}

	public static void SecondPlayerJoins() { players.Add(players.Max() + 1); }

	public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group)
	{
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefabs[prefabName], position, rotation);
		foreach (GameObject g in Engine.Tree(go))
			foreach (PhotonView v in g.components.OfType<PhotonView>()) v.ownerId = localPlayer;
		if (!offlineMode) Send("Instantiate " + prefabName);
		return go;
	}

	internal static void Send(string what)
	{
		sent.Add(what);
		UnityEngine.Debug.Log("sent " + what + " to the others");
	}

	// Each network tick (10 a second) the views owned here write their state.
	static void Tick()
	{
		if (offlineMode || ++frames % 5 != 0) return;
		foreach (GameObject go in Engine.Scene())
		{
			PhotonView view = go.GetComponent<PhotonView>();
			if (view == null || !view.isMine) continue;
			foreach (UnityEngine.MonoBehaviour b in go.components.OfType<UnityEngine.MonoBehaviour>().ToList())
			{
				MethodInfo m = b.GetType().GetMethod("OnPhotonSerializeView", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (m != null) m.Invoke(b, new object[] { new PhotonStream(true), new PhotonMessageInfo() });
			}
		}
	}
}

public static class GameObjectExtensions
{
	public static PhotonView GetPhotonView(this GameObject go) { return go.GetComponent<PhotonView>(); }
}

namespace Photon
{
	public class MonoBehaviour : UnityEngine.MonoBehaviour
	{
		public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
	}
}

namespace ExitGames.Client.Photon
{
	// Only so that the scripts' "using ExitGames.Client.Photon" stands.
	public class Hashtable : System.Collections.Hashtable { }
}
