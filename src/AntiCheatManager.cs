using UnityEngine;
using System.Text;

/// <summary>
/// Holds the cheater flag and the history of what flagged the player (sent with the feedback mail).
/// </summary>
public class AntiCheatManager : Singleton<AntiCheatManager>
{
	public bool cheater;

	StringBuilder history = new StringBuilder();

	public void CheatHistoryAdd(string entry)
	{
		Debug.Log("CheatHistory: " + entry);
		history.Append(entry).Append("; ");
	}

	public string GetHistory()
	{
		return history.ToString();
	}
}
