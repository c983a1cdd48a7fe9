/*
 * Boot step that configures the app, keeps the manager object across scenes, loads resource
 * folders and starts music, then picks which mode the loading screen runs. In start mode it
 * switches Photon offline and creates a local room first; otherwise it hands off in boot mode.
 * SimpleLoader.Start branches on the DataManager.nextScene value set here.
 */
using UnityEngine;

public class SimpleInitialize : MonoBehaviour {
	public GameObject manager;
	
	void Start() {
		Application.targetFrameRate = 60;
		Screen.sleepTimeout = (int)SleepTimeout.NeverSleep;
		Initialize();
		
		string nextScene = string.Empty;
		if (Singleton<DataManager>.Instance.startMode) {
			Singleton<BGMManager>.Instance.CrossInOut(null, Singleton<BGMManager>.Instance.BGM_Tutorial);
			// Offline mode lets CreateRoom succeed locally without a server connection.
			PhotonNetwork.offlineMode = true;
			PhotonNetwork.CreateRoom("OfflineMode");
			nextScene = "StartMode";
		}
		else {
			nextScene = "BootMode";
		}
		// Must be set before LoadScene loads, as SimpleLoader reads it in Start.
		Singleton<DataManager>.Instance.nextScene = nextScene;
		Application.LoadLevel("LoadScene");
	}
	
	bool IsNewVersion() {
        	WWW www = new WWW("http://localhost:1337/");
        	while (!www.isDone) {
        		;
        	}
        	Debug.Log("web ver: " + www.text);
			Debug.Log("cur ver: " + Singleton<DataManager>.Instance.appVersion);
			
			if (www.text != Singleton<DataManager>.Instance.appVersion) {
				return true;	//New Version
			}
			
			return false;
	}
	
	void Initialize() {
		if (manager) {
			// Without this the manager would be destroyed by the scene change at the end of Start.
			DontDestroyOnLoad(manager);
		}

		Singleton<DBTableManager>.Instance.Initialize();
		Singleton<DataManager>.Instance.Initialize();
		
		RSC.Load("Weapon_FPS/Primary");
		RSC.Load("Weapon_FPS/Secondary");
		RSC.Load("Weapon_FPS/Melee");
		RSC.Load("Weapon_FPS/Consume");
		
		RSC.Load("Weapon/Primary");
		RSC.Load("Weapon/Secondary");
		RSC.Load("Weapon/Melee");
		RSC.Load("Weapon/Consume");
		
		RSC.Load("Defense/Head");
		RSC.Load("Defense/Face");
		RSC.Load("Defense/Back");
		RSC.Load("Defense/Foot");
		
		RSC.Load("Consume/Bomb");
		RSC.Load("Consume/Medical");
		
		RSC.Load("HitEffect/Gun");
		RSC.Load("HitEffect/Melee");
		RSC.Load("HitEffect/Shield");
		
		RSC.Load("DropItem");
		RSC.Load("FieldItem");
		
		Singleton<BGMManager>.Instance.Play(Singleton<BGMManager>.Instance.BGM_GameMain);
		Singleton<BGMManager>.Instance.FadeIn();
	}
}
