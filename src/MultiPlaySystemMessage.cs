/*
 * Adds system message entries under a shared UI root. Each public method creates a server notice
 * or kill notice from its prefab, places it under root and hands the message data to the prefab's
 * own component. It then records the entry in messages and turns the root's UIGrid back on.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(PhotonView))]
public class MultiPlaySystemMessage : Photon.MonoBehaviour 
{
    public Transform root;
    public GameObject prefabServer;
    public GameObject prefabKill;

    public int length = 3;

    List<GameObject> messages = new List<GameObject>();

    void UpdateMessageList()
    {
        root.GetComponent<UIGrid>().enabled = true;
    }

    public void SysMessageServer(string senderName, byte state)
    {
        GameObject item = Instantiate(prefabServer);
        // Assigning parent keeps the item's world transform, so position and scale are reset next
        // to sit it at root's origin at unit local scale.
        item.transform.parent = root;
        item.transform.localPosition = Vector3.zero;
        item.transform.localScale = Vector3.one;
        // The byte state is passed through unchanged, and the prefab's SystemMessageServer decides
        // how it is shown.
        item.GetComponent<SystemMessageServer>().Initialize(senderName, state);
        messages.Add(item);
        UpdateMessageList();
    }

    public void SysMessageKill(PhotonPlayer from, PhotonPlayer to, string weapon)
    {
        GameObject item = Instantiate(prefabKill);
        item.transform.parent = root;
        item.transform.localPosition = Vector3.zero;
        item.transform.localScale = Vector3.one;
        item.GetComponent<SystemMessageKill>().Initialize(from, to, weapon);
        messages.Add(item);
        UpdateMessageList();
    }
}
