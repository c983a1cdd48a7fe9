using UnityEngine;
using System;

/// <summary>
/// Sends the action message, with the sender as its argument, to each receiver set in the
/// inspector. With none set it does nothing.
/// </summary>
[Serializable]
public class SignalSender
{
	[SerializeField] GameObject[] receivers = new GameObject[0];
	[SerializeField] string action;

	public void SendSignals(MonoBehaviour sender)
	{
		for (int i = 0; i < receivers.Length; i++)
		{
			if (receivers[i] != null)
			{
				receivers[i].SendMessage(action, sender, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
