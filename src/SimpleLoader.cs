/*
 * Loading screen that shows art and a tip, runs check routines, then loads the target scene once a
 * wait has passed and the remote version value has arrived. Boot and start modes run the checks
 * before starting LoadScene for GameMain or Tutorial; any other scene just gets random art and a
 * tip. LoadScene stops when GetCheckVersion reports a newer version, leaving the update panel
 * shown.
 */
using System.Collections;
using UnityEngine;
using PrileVo.Protocol;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;

public class SimpleLoader : MonoBehaviour {
	public UITexture loadingTexture;
	public UILocalize tip;
	public UIPanel versionUpdatePanel;
	public UIPanel serverCheckPanel;
	public UIPanel blockUserPanel;
	public UIPanel crackUserPanel;
	public UIInput logInput;
	public DAILY_CDN dailyCDN = null;
	public VER_CDN verCDN = null;
	
	/// <summary>
	/// Seconds shown before the version check, except a pending join to MultiPlay_Lobby, which
	/// waits 10.
	/// </summary>
	public float minLoadingTime = 10.5f;
	
	System.Text.StringBuilder sb = new System.Text.StringBuilder();

	void Start() {
		string sceneName = Singleton<DataManager>.Instance.nextScene;
		
		if (sceneName == "BootMode") {
			loadingTexture.mainTexture = Resources.Load<Texture>("loading/LoadScreen_0");
			loadingTexture.MakePixelPerfect();
			
			tip.gameObject.SetActive(false);
			
			int result = GetCheckCrack();
			Debug.Log("CheckCrack Result:" + result);
            // GetCheckCrack returns 1 when a listed package is found and 10 otherwise, so only the
            // 1 case stops here with the panel shown.
            if (result < 10)
            {
                crackUserPanel.gameObject.SetActive(true);
                return;
            }
			if (DAILY_CDN.Instance == null)
			{
				// The clone suffix is stripped so the object keeps its prefab name.
				DAILY_CDN dc = Instantiate(dailyCDN);
				dc.name = dc.name.Replace("(Clone)", string.Empty);
			}
			result = GetCheckBlockUser();
			// 0 means GetCheckBlockUser has already shown the block panel.
			if (result == 0)
			{
				return;
			}
			Debug.Log("bIsBlock=" + DAILY_CDN.Instance.bIsBlockUser);
			if (DAILY_CDN.Instance.bIsBlockUser)
			{
				EtceteraAndroid.showAlert("경고", Singleton<DataManager>.Instance.gameData.userGameData.userName + " 고객님이 차단되었습니다.", "확인");
				SceneManager.LoadScene("BlockScene");
			} 
			else
			{
				StartCoroutine("LoadScene", "GameMain");
			}
		}
		else if (sceneName == "StartMode") {
			loadingTexture.mainTexture = Resources.Load<Texture>("loading/LoadScreen_0");
			loadingTexture.MakePixelPerfect();
			
			tip.gameObject.SetActive(false);
			
			// Unlike boot mode, the instance is created before the check.
			if (DAILY_CDN.Instance == null)
			{
				DAILY_CDN dc = Instantiate(dailyCDN);
				dc.name = dc.name.Replace("(Clone)", string.Empty);
			}
			
			int result = GetCheckCrack();
            if (result < 10)
            {
                crackUserPanel.gameObject.SetActive(true);
                return;
            }
            
			if (DAILY_CDN.Instance.bIsBlockUser)
			{
				EtceteraAndroid.showAlert("경고", Singleton<DataManager>.Instance.gameData.userGameData.userName + " 고객님이 차단되었습니다.", "확인");
				SceneManager.LoadScene("BlockScene");
			} else {
				Analytics.CustomEvent("Start Tutorial1");
				StartCoroutine("LoadScene", "Tutorial");
			}
		}
		else {
			sb.Append("loading/LoadScreen_");
			// Integer Random.Range excludes its maximum, so this picks screens 1 to 3 and the tip
			// below picks keys 1 to 8.
			sb.Append(Random.Range(1, 4));
			loadingTexture.mainTexture = Resources.Load<Texture>(sb.ToString());
			// Clearing the shared builder lets it be reused for the tip key.
			sb.Length = 0;
			loadingTexture.MakePixelPerfect();
			
			sb.Append("LT_Tip_");
			sb.Append(Random.Range(1, 9));
			tip.key = sb.ToString();
			sb.Length = 0;
			StartCoroutine("LoadScene", sceneName);
		}
	}

	int GetCheckCrack()
	{
        try
        {
            WWW tw = new WWW("http://cdn.example/PixelArmsEX/CheckCrack/SignatureHash.txt");
			
			while(tw.isDone == false) {;}

            bool isAndroidPlugInSetupResult = AndroidNative.Initialize();
            Debug.Log(string.Format("AndroidNative.Initialize: {0}\n", isAndroidPlugInSetupResult.ToString()));

            foreach (string pkg in Singleton<DBTableManager>.Instance.luckypatcherList)
            {
                if (AndroidNative.CheckLuckyPatcher(pkg) == true)
                {
                    return 1;
                }
            }
		} catch(System.Exception e)
		{
			Debug.Log(e.Message);
			// Failures are written to the log input and treated as a pass (10).
			logInput.value += e.Message;
		}
        return 10;

	}
	
	int GetCheckBlockUser()
	{
		if (!Singleton<DBTableManager>.Instance.CheckBlockList(Singleton<DataManager>.Instance.gameData.userGameData.userName))
		{
			blockUserPanel.gameObject.SetActive(true);
			return 0;
		}
		return -1;
	}
	
	int GetCheckVersion()
	{
		try 
		{
				// Example: productVersion 12 with value "13" returns 0 and shows the update panel;
				// "12" returns 1; a non-integer value throws and returns 2. Only 0 blocks loading.
				if (DAILY_CDN.Instance.strVerValue.Length > 0
				&& Singleton<DataManager>.Instance.productVersion < int.Parse(DAILY_CDN.Instance.strVerValue))
				{
					versionUpdatePanel.gameObject.SetActive(true);	//версия
					return 0;
				}
			return 1;
		} catch (System.Exception)
		{
			//파싱에러 무시
			return 2;
		}
	}
	
	public void OnUpdateLink()
	{
		Application.OpenURL("market://details?id=com.example.pixelguns");

	}
	public void OnCancel()
	{
		Application.Quit();
	}

	IEnumerator LoadScene(string scene) {
		if (Singleton<DataManager>.Instance.joinRoom
		&& "MultiPlay_Lobby" == scene)
		{
			yield return new WaitForSeconds(10.0f);
		} else {
			yield return new WaitForSeconds(minLoadingTime);
		}
		
		// Polls every 0.1 s until the remote version value has arrived, with no upper limit.
		while (DAILY_CDN.Instance.strVerValue.Length <= 0)
		{
			yield return new WaitForSeconds(0.1f);
		}

		if (GetCheckVersion() != 0)
		{//체크 성공
			if (Singleton<DataManager>.Instance.startMode) {
				// The prefab cache is cleared and refilled with episode 1 monsters in start mode
				// and for stage episode 1.
				PhotonNetwork.PrefabCache.Clear();
				PhotonNetwork.UsePrefabCache = true;
				RSC.LoadPhotonNetWork("Monster/Episode1");
			} else {
				if (Singleton<DataManager>.Instance.selectStage.episode == 1) {
					PhotonNetwork.PrefabCache.Clear();
					PhotonNetwork.UsePrefabCache = true;
					RSC.LoadPhotonNetWork("Monster/Episode1");
				}
			}
			
			// Offline sessions load directly; online ones load through PhotonNetwork.
			if (PhotonNetwork.offlineMode) {
				Application.LoadLevelAsync(scene);
			} else {
				PhotonNetwork.LoadLevel(scene);
			}
		}
			yield break;
	}
}
