using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One day of the daily reward calendar as the CDN lists it. Element "1" holds the month (yyyyMM)
/// in strDescription and element "2" the calendar text.
/// </summary>
[System.Serializable]
public class DAILY_CDN_Element
{
	public string strDescription;
	public string strIcon;
	public string strType;
	public string strQuantity;
}

/// <summary>
/// Data the game reads from the CDN: the daily reward table, the current version and whether this
/// device is blocked. Instantiated once by the loader and kept across scenes.
/// </summary>
public class DAILY_CDN : MonoBehaviour
{
	public static DAILY_CDN Instance;

	public string dailyUrl = "https://cdn.example/daily/daily.csv";
	public string versionUrl = "https://cdn.example/daily/version.txt";
	public string blockUrl = "https://cdn.example/daily/blockdevice.csv";

	public string strVerValue = string.Empty;
	public bool bIsBlockUser;

	Dictionary<string, DAILY_CDN_Element> elements = new Dictionary<string, DAILY_CDN_Element>();

	void Awake()
	{
		if (Instance != null && Instance != this)
		{
			Destroy(gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(gameObject);

		// Blocks like the other CDN downloads, so the loader can read the results right after
		// instantiating this.
		SimpleCSV.Load(Download(dailyUrl), AddElement);
		SimpleCSV.Load(Download(blockUrl), AddBlockDevice);
		strVerValue = Download(versionUrl).Trim();
		Debug.Log("DAILY_CDN: " + elements.Count + " daily entries, version " + strVerValue);
	}

	string Download(string url)
	{
		WWW www = new WWW(url);
		while (!www.isDone) { }
		if (!string.IsNullOrEmpty(www.error))
		{
			Debug.Log("DAILY_CDN: " + url + " " + www.error);
			return string.Empty;
		}
		return www.text;
	}

	void AddElement(string[] cols)
	{
		if (cols.Length < 5)
		{
			return;
		}
		elements[cols[0]] = new DAILY_CDN_Element()
		{
			strDescription = cols[1],
			strIcon = cols[2],
			strType = cols[3],
			strQuantity = cols[4].Replace("\r", string.Empty)
		};
	}

	void AddBlockDevice(string[] cols)
	{
		if (cols[0].Replace("\r", string.Empty) == SystemInfo.deviceUniqueIdentifier)
		{
			bIsBlockUser = true;
		}
	}

	public DAILY_CDN_Element getElement(string key)
	{
		DAILY_CDN_Element element;
		return elements.TryGetValue(key, out element) ? element : null;
	}

	public void makeToast(string message)
	{
		EtceteraAndroid.showToast(message, true);
	}
}
