/*
 * Interface for components that write or read their state through a PhotonStream.
 */
using UnityEngine;

public interface IPunObservable
{
	void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info);
}
