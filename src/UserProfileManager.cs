/*
 * Shows the player's name, rank icon and experience bar from DataManager data, and handles name
 * entry and rank-ups. UpdateUserRank either fills the experience bar or, once experience reaches
 * the rank table's needExp, takes it off and calls RankUpgrade. RankUpgrade stores the new rank
 * and rewards, reports milestone achievements, builds reward entries and opens the rank-up panel.
 * GetRankReward closes that panel and runs UpdateUserRank again, so leftover experience can chain
 * further rank-ups, one panel each. The shared sb builder is emptied by setting Length to 0 after
 * each use.
 */
using UnityEngine;
using System.Collections.Generic;
using Parse;
using System;
using System.Text;
 


/// <summary>
/// Manages player info UI
/// </summary>
public class UserProfileManager : MonoBehaviour
{
	#region Serialized Field

	[System.Serializable]
	public class InfoPlayer
	{
		public GameObject obj;
		public UILabel userName;
		public UISprite rank;
		public UISlider exp;

	}

	[System.Serializable]
	public class PanelRankUp
	{
		public GameObject obj;
		public Animation anim;
		public UISprite spriteRank;

		public Transform rewardListRoot;
		public GameObject rewardPrefab;
	}

	[System.Serializable]
	public class PanelCreateUserName
	{
		public GameObject panel;
		public UIInput inputLabel;
		public UIButton button;
		public UILabel buttonLabel;
	}

	public InfoPlayer infoPlayer;

	public GameObject panelStarterPack;
    public GameObject StarterPackButton;

	public PanelRankUp panelRankUp;

	public PanelCreateUserName panelCreateUserName;

	public AudioSource audio;
	public AudioClip sound;

    private bool upgrade;

	#endregion


	#region Serialized Method

	void Awake ()
	{
		upgrade = false;
	}

	void Start ()
	{
		UpdateUserName ();
		UpdateUserRank ();
	}
    void OnEnable()
    {
        // The starter pack button shows only while the IsBuyStarterPack key is absent from
        // PlayerPrefs.
        if (!PlayerPrefs.HasKey("IsBuyStarterPack"))
        {
            StarterPackButton.gameObject.SetActive(true);
        }
        else
        {
            StarterPackButton.gameObject.SetActive(false);
        }
    }

    public void SetUserName(UIInput input, GameObject popupError)
	{

        // When CheckBlockList returns false, the error popup opens and the input is cleared
        // without saving.
        if(!DBTableManager.Instance.CheckBlockList(input.value))
        {
            popupError.SetActive(true);
            input.value = string.Empty;
            return;
        }
		DataManager.Instance.gameData.userGameData.userName = input.value;
		DataManager.Instance.SaveData ();

		UpdateUserName ();

				panelCreateUserName.panel.SetActive (false);

				if (DataManager.Instance.startMode) {
					TutorialManager.Instance.Done ();
					TutorialManager.Instance.mainNoTouchCollider.SetActive (true);
				}
	}

	public void CheckUserName ()
	{
		// The confirm button is enabled and white only while the input holds text.
		if (string.IsNullOrEmpty(panelCreateUserName.inputLabel.value)) {
			panelCreateUserName.button.isEnabled = false;
			panelCreateUserName.buttonLabel.color = Color.gray;
		}
		else {
			panelCreateUserName.button.isEnabled = true;
			panelCreateUserName.buttonLabel.color = Color.white;
		}
	}

public void UpdateUserName()
	{
		Camera cam = Camera.main;
		infoPlayer.userName.text = DataManager.Instance.gameData.userGameData.userName;
	}



	public void UpdateUserRank ()
	{
		RefRankTable refRankInfo;
		byte curRank = (byte)DataManager.Instance.gameDataACT.rank;
		int exp = (int)DataManager.Instance.gameDataACT.exp;

		sb.Append("rank_");
		// For example, rank 3 yields the sprite name "rank_03".
		sb.Append(DataManager.Instance.gameDataACT.rank.ToString("d2"));
		infoPlayer.rank.spriteName = sb.ToString();
		sb.Length = 0;

		// At the max rank, experience is zeroed and saved, and the bar stays empty.
		if (curRank == DataManager.Instance.maxRank) {
			DataManager.Instance.gameDataACT.exp = 0;
			DataManager.Instance.SaveData ();

			exp = 0;
			infoPlayer.exp.value = 0;
			return;
		}

		// The row for the current rank gives the threshold. With needExp 200, an experience of 50
		// shows the bar at 0.25, and 250 carries 50 into the rank-up.
		refRankInfo = DBTableManager.Instance.refRankTable[(byte)curRank];

		if ((int)exp < refRankInfo.needExp) {
			float value = (float) ((int)exp / (float)refRankInfo.needExp);
			infoPlayer.exp.value = value;
		}
		else {
			int remain_exp = exp - (int)refRankInfo.needExp;
			DataManager.Instance.gameDataACT.exp = remain_exp;

			RankUpgrade ();

			audio.PlayOneShot(sound, DataManager.Instance.gameOption.volumeSFX);

			Debug.Log("curRank=" + curRank + " IsShowStarterPack=" + PlayerPrefs.HasKey("IsShowStarterPack"));
			// The starter pack panel opens once, on the first rank-up that reaches rank 2 or
			// above; the IsShowStarterPack key blocks it afterwards.
			if ((byte)(int)DataManager.Instance.gameDataACT.rank >= 2)
			{
				if (!PlayerPrefs.HasKey("IsShowStarterPack"))
				{
					panelStarterPack.GetComponent<StarterPack> ().bIsBuyStargerPack = false;
					panelStarterPack.gameObject.SetActive(true);
					PlayerPrefs.SetInt("IsShowStarterPack", 1);

				}
			}



		}
	}

	public void UpdateRankImage ()
	{
		sb.Append("rank_");
		sb.Append(DataManager.Instance.gameDataACT.rank.ToString("d2"));
		infoPlayer.rank.spriteName = sb.ToString();
		sb.Length = 0;
	}

	void RankUpgrade()
	{
		byte rank = (byte)DataManager.Instance.gameDataACT.rank;
		RefRankTable refRankInfo = DBTableManager.Instance.refRankTable[rank];
        String number = null;
        // The achievement is chosen from the rank read before the new rank is stored; only
        // multiples of 5 up to 60 report one.
        switch (rank)
        {
            case 5:
                number = "ACHIEVEMENT_ID_RANK_5";
                break;
            case 10:
                number = "ACHIEVEMENT_ID_RANK_10";
                break;
            case 15:
                number = "ACHIEVEMENT_ID_RANK_15";
                break;
            case 20:
                number = "ACHIEVEMENT_ID_RANK_20";
                break;
            case 25:
                number = "ACHIEVEMENT_ID_RANK_25";
                break;
            case 30:
                number = "ACHIEVEMENT_ID_RANK_30";
                break;
            case 35:
                number = "ACHIEVEMENT_ID_RANK_35";
                break;
            case 40:
                number = "ACHIEVEMENT_ID_RANK_40";
                break;
            case 45:
                number = "ACHIEVEMENT_ID_RANK_45";
                break;
            case 50:
                number = "ACHIEVEMENT_ID_RANK_50";
                break;
            case 55:
                number = "ACHIEVEMENT_ID_RANK_55";
                break;
            case 60:
                number = "ACHIEVEMENT_ID_RANK_60";
                break;
        }
        if(number != null)
           GooglePlayManager.Instance.ReportAchievement(number,100.0f);

		// The old rank's table row supplies the new rank and its gold and gem rewards, which are
		// saved at once.
		DataManager.Instance.gameDataACT.rank = refRankInfo.rank;
		DataManager.Instance.gameDataACT.gold += refRankInfo.rewardGold;
		DataManager.Instance.gameDataACT.cash += refRankInfo.rewardGem;
		DataManager.Instance.SaveData ();

		sb.Append ("rank_");
		sb.Append (refRankInfo.rank.ToString ("D2"));
		panelRankUp.spriteRank.spriteName = sb.ToString ();
		infoPlayer.rank.spriteName = sb.ToString ();
		sb.Length = 0;

		// reward ui set
		if (refRankInfo.rewardGold != 0) {
			GameObject obj = (GameObject)Instantiate (panelRankUp.rewardPrefab);
			obj.transform.parent = panelRankUp.rewardListRoot;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale = Vector3.one;
			obj.name = "reward_1";
			obj.GetComponent<RewardUI> ().Initialize (1, refRankInfo.rewardGold);
			rewardList.Add(obj);
		}
		
		if (refRankInfo.rewardGem != 0) {
			GameObject obj = (GameObject)Instantiate (panelRankUp.rewardPrefab);
			obj.transform.parent = panelRankUp.rewardListRoot;
			obj.transform.localPosition = Vector2.zero;
			obj.transform.localScale = Vector3.one;
			obj.name = "reward_2";
			obj.GetComponent<RewardUI> ().Initialize (2, refRankInfo.rewardGem);
			rewardList.Add(obj);
		}

		// Enabling the grid lays out the newly added entries.
		panelRankUp.rewardListRoot.GetComponent<UIGrid> ().enabled = true;

		panelRankUp.obj.SetActive (true);
		panelRankUp.anim.Play ();
	}

	#endregion
	public void GetRankReward()
	{
		transform.parent.GetComponent<MainManager> ().UpdateUserWallet (MainManager.WalletType.All);
		panelRankUp.obj.SetActive (false);

		for (int i = 0; i < rewardList.Count; i++) {
			Destroy(rewardList[i]);
		}
		rewardList.Clear();

		// Checking again after closing the panel lets leftover experience trigger the next
		// rank-up.
		UpdateUserRank ();

	}
	#region Private Field

	private StringBuilder sb = new StringBuilder ();
	
	private List<GameObject> rewardList = new List<GameObject>();

	#endregion
}
