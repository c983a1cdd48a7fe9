// Stand-in for Photon PUN's views (networking plug-in, not available here). A game's server is not
// rebuilt: one local client, rooms in this process. RPC invokes the [PunRPC] method on the view's
// components when the targets include this client; nothing goes over a network.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute { }

public struct PhotonMessageInfo
{
	public readonly PhotonPlayer sender;
	public readonly PhotonView photonView;
	readonly double time;
	public PhotonMessageInfo(PhotonPlayer player, double timestamp, PhotonView view) { sender = player; time = timestamp; photonView = view; }
	public double timestamp { get { return time; } }
}

/// <summary>What OnPhotonSerializeView writes (SendNext) or reads (ReceiveNext), in order.</summary>
public class PhotonStream
{
	readonly Queue<object> data = new Queue<object>();
	public PhotonStream(bool write, object[] incomingData)
	{
		isWriting = write;
		if (incomingData != null) foreach (object o in incomingData) data.Enqueue(o);
	}
	public bool isWriting { get; private set; }
	public int Count { get { return data.Count; } }
	public void SendNext(object obj)
	{
		if (!isWriting) { Debug.LogError("Error: you cannot write/send to a stream that is in read mode!"); return; }
		data.Enqueue(obj);
	}
	public object ReceiveNext()
	{
		if (isWriting) { Debug.LogError("Error: you cannot read this stream that you are writing!"); return null; }
		return data.Count == 0 ? null : data.Dequeue();
	}
	public object[] ToArray() { return data.ToArray(); }
}

namespace Photon
{
	public class MonoBehaviour : UnityEngine.MonoBehaviour
	{
		public PhotonView photonView { get { return PhotonView.Get(this); } }
	}
}

public class PhotonView : Photon.MonoBehaviour
{
	const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

	public int ownerId;
	public byte group;
	public int instantiationId;
	/// <summary>Components written by OnPhotonSerializeView; when empty (prefabs are not written here), those of this object that declare it.</summary>
	public List<Component> ObservedComponents = new List<Component>();
	[SerializeField] int viewIdField;
	[SerializeField] object[] instantiationDataField;

	public int viewID
	{
		get { return viewIdField; }
		set { ownerId = value / PhotonNetwork.MAX_VIEW_IDS; viewIdField = value; PhotonNetwork.Register(this); }
	}
	public object[] instantiationData { get { return instantiationDataField; } set { instantiationDataField = value; } }
	public PhotonPlayer owner { get { return PhotonPlayer.Find(ownerId); } }
	public bool isMine { get { return ownerId == PhotonNetwork.player.ID || owner == null && PhotonNetwork.isMasterClient; } }

	public static PhotonView Get(Component component) { return component.GetComponent<PhotonView>(); }
	public static PhotonView Get(GameObject gameObj) { return gameObj.GetComponent<PhotonView>(); }

	void Awake() { PhotonNetwork.Register(this); }
	void OnDestroy() { PhotonNetwork.views.Remove(this); }

	internal void Prepare(int id, int owner, int instantiation, byte grp, object[] data)
	{
		viewIdField = id; ownerId = owner; instantiationId = instantiation; group = grp; instantiationDataField = data;
	}

	public override string ToString()
	{
		return string.Format("View ({0}) on {1}{2}", viewID, gameObject != null ? gameObject.name : "GO==null", ownerId == 0 ? " (scene)" : "");
	}

	/// <summary>Runs the [PunRPC] method here when the targets include this client (ViaServer: next frame, as the server echoes it).</summary>
	public void RPC(string methodName, PhotonTargets target, params object[] parameters)
	{
		if (!RoomCheck(methodName)) return;
		// Others and OthersBuffered match no case, so no method runs. In PUN they reach only the
		// other clients, and none exist here.
		switch (target)
		{
			case PhotonTargets.All:
			// A buffered target runs like an unbuffered one here, while PUN's server keeps
			// buffered calls for players who join later.
			case PhotonTargets.AllBuffered:
				Execute(methodName, parameters);
				break;
			case PhotonTargets.AllViaServer:
			case PhotonTargets.AllBufferedViaServer:
				PhotonNetwork.Later(() => { if (this != null) Execute(methodName, parameters); });
				break;
			case PhotonTargets.MasterClient:
				if (PhotonNetwork.isMasterClient) Execute(methodName, parameters);
				break;
		}
	}

	public void RPC(string methodName, PhotonPlayer targetPlayer, params object[] parameters)
	{
		if (!RoomCheck(methodName)) return;
		if (targetPlayer == null) { Debug.LogError("RPC to a null player: " + methodName); return; }
		// Only a call to the local player runs. A call to any other player is dropped, because no
		// other client exists to receive it.
		if (targetPlayer.isLocal) Execute(methodName, parameters);
	}

	bool RoomCheck(string methodName)
	{
		if (PhotonNetwork.inRoom) return true;
		Debug.LogWarning("RPCs can only be sent in rooms. Call of \"" + methodName + "\" gets executed locally only, if at all.");
		return false;
	}

	void Execute(string methodName, object[] args)
	{
		args = args ?? new object[0];
		PhotonMessageInfo info = new PhotonMessageInfo(PhotonNetwork.player, PhotonNetwork.time, this);
		bool found = false;
		foreach (UnityEngine.MonoBehaviour mb in GetComponents<UnityEngine.MonoBehaviour>())
		{
			for (Type t = mb.GetType(); t != null && t != typeof(UnityEngine.MonoBehaviour); t = t.BaseType)
			{
				MethodInfo m = t.GetMethods(Declared).FirstOrDefault(x => x.Name == methodName && x.IsDefined(typeof(PunRPC), false) && Fits(x.GetParameters(), args));
				if (m == null) continue;
				object[] call = m.GetParameters().Length == args.Length ? args : args.Concat(new object[] { info }).ToArray();
				found = true;
				try
				{
					object r = m.Invoke(mb, call);
					if (r is IEnumerator) mb.StartCoroutine((IEnumerator)r);
				}
				catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
				break;
			}
		}
		if (!found)
			Debug.LogError("PhotonView with ID " + viewID + " has no method \"" + methodName + "\" marked with the [PunRPC](C#) property! Args: "
				+ string.Join(", ", args.Select(a => a == null ? "null" : a.GetType().Name)));
	}

	static bool Fits(ParameterInfo[] ps, object[] args)
	{
		int n = ps.Length;
		if (n == args.Length + 1 && ps[n - 1].ParameterType == typeof(PhotonMessageInfo)) n--;
		else if (n != args.Length) return false;
		for (int i = 0; i < n; i++)
		{
			Type p = ps[i].ParameterType;
			if (args[i] == null ? p.IsValueType : !p.IsInstanceOfType(args[i])) return false;
		}
		return true;
	}

	/// <summary>Calls OnPhotonSerializeView(stream, info) by name on the observed components, writing; nobody else reads it here.</summary>
	internal void Serialize()
	{
		IEnumerable<Component> observed = ObservedComponents.Count > 0 ? ObservedComponents.Where(c => c != null)
			: GetComponents<UnityEngine.MonoBehaviour>().Where(c => !(c is PhotonView)).Cast<Component>();
		PhotonStream stream = new PhotonStream(true, null);
		PhotonMessageInfo info = new PhotonMessageInfo(PhotonNetwork.player, PhotonNetwork.time, this);
		foreach (Component c in observed)
			for (Type t = c.GetType(); t != null && t != typeof(UnityEngine.MonoBehaviour); t = t.BaseType)
			{
				MethodInfo m = t.GetMethod("OnPhotonSerializeView", Declared, null, new[] { typeof(PhotonStream), typeof(PhotonMessageInfo) }, null);
				if (m == null) continue;
				try { m.Invoke(c, new object[] { stream, info }); }
				catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
				break;
			}
	}
}

public static class PhotonViewExtensions
{
	public static PhotonView GetPhotonView(this GameObject go) { return go.GetComponent<PhotonView>(); }
}
