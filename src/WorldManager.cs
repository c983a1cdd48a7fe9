/*
 * Builds the stage selection screen for episode 1 and starts the chosen stage. Initialize adds 60
 * buttons; those up to openStageEpisode1 call SelectStage when clicked. SelectStage stores the
 * stage and its table index in DataManager.selectStage, highlights the button and fills the info
 * panel from defineStage. StartStage checks the stage's required rank, then sets the next scene,
 * opens an offline Photon room, counts the start for analytics and loads the loading scene.
 * DisableWorld destroys the buttons.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;
using Parse;

public class WorldManager : MonoBehaviour 
{
	public GameObject stageButton;
	public Transform root;

	public UILabel labelStage;
	public UILocalize labelDesc;
	public UITexture texturePreview;
	public UILabel labelReward;
	public UISprite sprRank;

	StringBuilder sb = new StringBuilder();
	private UIButton lastSelectButton = null;
	private List<GameObject> stageList = new List<GameObject>();

	public void Initialize()
	{
		DataManager.Instance.selectStage.episode = 1;
		// Buttons are added in order, so stageList[n - 1] holds stage n, which SelectStage relies
		// on.
		for( int i = 1; i <= 60; ++i )
		{
			OnDrawStageButton(i);
		}
		root.GetComponent<UIGrid>().repositionNow = true;

		SelectStage( DataManager.Instance.gameData.userStageInfo.openStageEpisode1.ToString() );
	}

	public void DisableWorld()
	{ 
		for (int i = 0; i < stageList.Count; i++) {
			Destroy(stageList[i]);
		}
		stageList.Clear ();
	}

	public void SelectStage( string button )
	{
		Debug.Log ("SelectStage : " + button);

		// The argument is the clicked button's name, such as "7", bound in OnDrawStageButton.
		byte stageNum = byte.Parse (button);
		DataManager.Instance.selectStage.stage = stageNum;

		int idx = GetStageIdx(1, DataManager.Instance.selectStage.episode, DataManager.Instance.selectStage.stage);
		DataManager.Instance.selectStage.stageIdx = idx;

		if (lastSelectButton != null)
		{
			lastSelectButton.normalSprite = "btn_round_Normal";
		}

		UIButton tempButton = stageList[stageNum-1].GetComponent<UIButton> ();
		
		tempButton.normalSprite = "btn_round_Selected";
		lastSelectButton = tempButton;


		
		// Each new selection resets the difficulty to 1.
		DataManager.Instance.selectStage.difficult = 1;
		UpdateStagePanel ();
	}

	public void SelectDifficultLevel( bool state, string button )
	{
		if( state == false )
			return;
		
		Debug.Log("SelectDifficultLevel : " + button);
		int idx = GetStageIdx( 1, DataManager.Instance.selectStage.episode, DataManager.Instance.selectStage.stage);


	}

	void OnDrawStageButton(int n )
	{

		GameObject btn = (GameObject)Instantiate(stageButton);
		btn.transform.parent = root;
		btn.transform.localScale = Vector3.one;
		btn.name = n.ToString();
		btn.transform.FindChild("Label").GetComponent<UILabel>().text = n.ToString();
		
		int idx = 10100 + n;

		if( n <= DataManager.Instance.gameData.userStageInfo.openStageEpisode1 )
		{
			// The delegate's parameter reads the button transform's name field, so SelectStage
			// receives the stage number as text.
			EventDelegate onClick = new EventDelegate(this, "SelectStage");
			onClick.parameters[0].obj = btn.transform;
			onClick.parameters[0].field = "name";
			btn.GetComponent<UIButton>().onClick.Add(onClick);
			btn.transform.FindChild("Sprite").gameObject.SetActive(false);
		}
		else
		{
			btn.GetComponent<UIButton>().isEnabled = true;
			btn.transform.FindChild("Label").gameObject.SetActive(false);
		}
        // Linking each button to the parent scroll view lets drags on a button scroll the list.
        btn.GetComponent<UIDragScrollView>().scrollView = root.parent.GetComponent<UIScrollView>();
		stageList.Add(btn);
	}

	void UpdateStagePanel()
	{
		sb.Length = 0;
		sb.Append ("STAGE ");
		sb.Append (DataManager.Instance.selectStage.stage.ToString ());
		labelStage.text = sb.ToString();

		int idx = DataManager.Instance.selectStage.stageIdx;
		DefineStage defineStage = DBTableManager.Instance.defineStage[idx];
		Debug.Log ("WorldManager.cs 140 defineStage=[damage=" + defineStage.damage + ",health=" + defineStage.health + ",gold=" + defineStage.gold + ",exp=" + defineStage.exp + "]");

		// 미리 로컬라이즈 돼있는 태그를 세팅한다
		labelDesc.key = defineStage.desc;
		labelDesc.value = Localization.Get (defineStage.desc);

		sb.Length = 0;
		sb.Append ("preview/");
		sb.Append (defineStage.sceneName);

		// The preview texture is loaded from Resources at "preview/" plus the stage's scene name.
		Texture previewTexture = (Texture)Resources.Load(sb.ToString());
		texturePreview.mainTexture = previewTexture;

		SelectStage selectInfo = DataManager.Instance.selectStage;
		labelReward.text = DBTableManager.Instance.defineStage[idx].reward1.ToString();
		sprRank.spriteName = "rank_" + DBTableManager.Instance.defineStage[idx].inrank.ToString("D2");
	}

	private int GetStageIdx( int gameType, int episode, int stageNum )
	{
		// For example, game type 1, episode 1 and stage 7 give 10000 + 100 + 7 = 10107.
		int idx = gameType * 10000;
		idx += episode * 100;
		idx += stageNum;

		return idx;
	}
	public void StartStage()
	{
		int stageNum = DataManager.Instance.selectStage.stage;
		int idx = GetStageIdx (1, DataManager.Instance.selectStage.episode, stageNum);
		int inrank = DBTableManager.Instance.defineStage[idx].inrank;
		// When the player's rank is below the stage's inrank, a rank alert opens and nothing
		// starts.
		if ((int)DataManager.Instance.gameDataACT.rank < inrank) {
			transform.parent.GetComponent<MainManager>().OpenRankAlert(inrank, string.Empty);
		}
		else {
			DataManager.Instance.nextScene = DBTableManager.Instance.defineStage [idx].sceneName;
			BGMManager.Instance.CrossInOut (null, BGMManager.Instance.BGM_InGame[UnityEngine.Random.Range(0, 8)]);
			PhotonNetwork.offlineMode = true;
			PhotonNetwork.CreateRoom("OfflineMode");
			// A per-stage start counter in PlayerPrefs is incremented, sent as the analytics count
			// and saved back.
			int cnt = PlayerPrefs.GetInt("StartCampaine Stage" + stageNum + "Count", 0);
			cnt++;
			UnityEngine.Analytics.Analytics.CustomEvent("StartCampaine Stage" + stageNum, new Dictionary<string, object>() { { "count", cnt } });
			PlayerPrefs.SetInt("StartCampaine Stage" + stageNum + "Count", cnt);
            
            Application.LoadLevel("LoadScene");
		}
	}
}
