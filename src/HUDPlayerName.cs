/*
 * Sets the rank sprite name and the player name label.
 */
using UnityEngine;

public class HUDPlayerName : MonoBehaviour {
	public UISprite rank;
	public UILabel name;

	public void InitializeData(byte rank, string name) {
		// Rank 3 becomes "rank_03".
		this.rank.spriteName = "rank_" + rank.ToString("D2");
		this.name.text = name;
	}
}
