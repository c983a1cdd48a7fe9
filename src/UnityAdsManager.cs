/*
 * Shows rewarded video ads through Unity Ads and handles a free-reward button that has a cooldown.
 * The cooldown start is stored as local-clock ticks under freegold_key in PlayerPrefsPro. While an
 * ad is ready, Update redraws the button labels each frame, showing either the ready text or the
 * time left. When a "Button_FreeGem" ad finishes, 500 gold is added and saved, and DelaySound then
 * stamps the new cooldown start and opens the reward popup, which GetReward closes.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.Advertisements;
using Parse;
using CodeStage.AntiCheat.ObscuredTypes;

public class UnityAdsManager : MonoBehaviour
{
	public string androidID;
	public string iosID;
	public bool sandBox;

	public GameObject popupRewardGem;

	private string freegold_key = "pixelguns_gemdelay";
	public GameObject[] targets;
	public UILabel[] targetsText;
	public AudioSource audio;
	public AudioClip sound;
	// Time Count
	public double freegold_delay_sec;

	/// <summary>
	/// Initializes the SDK with androidID only when it is not yet initialized and the platform is
	/// supported.
	/// </summary>
	void Awake()
	{
		if(Advertisement.isInitialized)
		{
			Debug.Log("UnityAdsManager : " + Advertisement.isInitialized);
		}
		else
		{
			if (Advertisement.isSupported)
			{
				Advertisement.Initialize(androidID, sandBox);
			}
			else
			{
				Debug.Log("Platform not supported");
			}
		}
	}

	void Update()
	{
		if (Advertisement.IsReady())
		{
			UpdateFreeGold();
			OnButtonTargets(true);
		}
	}

	void OnButtonTargets(bool show)
	{
		for(int i = 0; i < targets.Length; i++)
		{
			targets[i].SetActive(show);
		}
	}

	/// <summary>
	/// Elapsed time is the current ticks minus the stored ticks, in seconds. For example, with a
	/// 3600 s delay and 1000 s elapsed, 2600 s remain, which is shown as "00:43:20". If the key is
	/// missing, the label shows the reward as available.
	/// </summary>
	void UpdateFreeGold()
	{
		if(PlayerPrefsPro.HasKey(freegold_key))
		{
			long currTime = PlayerPrefsPro.GetLong(freegold_key);
			double spendTime = TimeSpan.FromTicks(DateTime.Now.Ticks - currTime).TotalSeconds;

			if(spendTime >= freegold_delay_sec)
			{
				FreeGemActive();
			}
			else
			{
				spendTime = freegold_delay_sec - spendTime;
				int HH = (int)(spendTime / 60 / 60);
				int MM = ((int)(spendTime / 60)) % 60;
				int SS = ((int)(spendTime % 60));
				SetFreeGemText(string.Format("{0:00}:{1:00}:{2:00}", HH, MM, SS));
			}
		}
		else
		{
			FreeGemActive();
		}
	}

	void FreeGemActive()
	{
		for(int i = 0; i < targetsText.Length; i++)
		{
			targetsText[i].text = Localization.Get("FreeGem");
		}
	}

	void SetFreeGemText(string str)
	{
		for(int i = 0; i < targetsText.Length; i++)
		{
			targetsText[i].text = str;
		}
	}

	public void Show(string name)
	{
		if(name == "Button_FreeGem")
		{
			// Uses the same cooldown test as UpdateFreeGold, so the free-gold ad cannot be shown
			// before the delay has passed.
			if(PlayerPrefsPro.HasKey(freegold_key))
			{
				long currTime = PlayerPrefsPro.GetLong(freegold_key);
				double spendTime = TimeSpan.FromTicks(DateTime.Now.Ticks - currTime).TotalSeconds;

				if(spendTime < freegold_delay_sec)
					return;
			}
			
			Advertisement.Show("rewardedVideoZone", new ShowOptions
			                   {
				resultCallback = result =>
				{
					if (result == ShowResult.Finished)
					{
						Singleton<DataManager>.Instance.gameDataACT.gold += 500; // Add Gold;
						Singleton<DataManager>.Instance.SaveData();

						StartCoroutine("DelaySound");
					}
				}
			});
		}
		else if(name == "Button_Advertising")
		{
			Advertisement.Show("rewardedVideoZone", new ShowOptions
			                   {
				resultCallback = result =>
				{
					if (result == ShowResult.Finished)
					{
						gameObject.GetComponent<MainManager>().PurchaseEventItem(true);
					}
				}
			});
		}
	}
	
	/// <summary>
	/// The cooldown is written here, 0.2 s after the reward, not when the ad starts.
	/// </summary>
	IEnumerator DelaySound()
	{
		yield return new WaitForSeconds(0.2f);
		audio.PlayOneShot(sound, Singleton<DataManager>.Instance.gameOption.volumeSFX);

		PlayerPrefsPro.SetLong(freegold_key, DateTime.Now.Ticks);

		popupRewardGem.SetActive(true);
	}
	
	public void GetReward()
	{
		GetComponent<MainManager>().UpdateUserWallet(MainManager.WalletType.Gold);
		popupRewardGem.SetActive(false);
	}
}
