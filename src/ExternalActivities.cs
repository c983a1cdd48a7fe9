/*
 * Opens a web page in a web view and prefills a feedback email through the Etcetera Android
 * plugin. The email body lists the game version, user name, device model and OS version. When the
 * anti-cheat manager flags the player as a cheater, the body also carries that manager's history.
 */
using UnityEngine;

public class ExternalActivities : MonoBehaviour {
    public void ShowWebsite()
    {
      	EtceteraAndroid.showWebView("https://www.facebook.com/PixelArms");
    }

	public void SendEmail()
    {
        if (Singleton<AntiCheatManager>.Instance.cheater)
        {
			// The two branches build the same text, except that this one adds the RefInfo line
			// from GetHistory.
			EtceteraAndroid.showEmailComposer ("feedback@studio.example", "PixelArms - Feedback", "====== Do Not Delete ======"
				+ "\nGame : PixelArms"
				+ "\nVersion : " + Application.version
				+ "\nPlayerID : N/A"
				+ "\nUserName : " + Singleton<DataManager>.Instance.gameData.userGameData.userName
				+ "\nDevice : " + SystemInfo.deviceModel
				+ "\nOS Version : " + SystemInfo.operatingSystem
				+ "\nRefInfo : " + Singleton<AntiCheatManager>.Instance.GetHistory()
				+ "\n========================\n\n"
				+ "\nMessage : \n",false);
        }
        else
        {
			EtceteraAndroid.showEmailComposer ("feedback@studio.example", "PixelArms - Feedback", "====== Do Not Delete ======"
				+ "\nGame : PixelArms"
				+ "\nVersion : " + Application.version
				+ "\nPlayerID : N/A"
				+ "\nUserName : " + Singleton<DataManager>.Instance.gameData.userGameData.userName
				+ "\nDevice : " + SystemInfo.deviceModel
				+ "\nOS Version : " + SystemInfo.operatingSystem
				+ "\n========================\n\n"
				+ "\nMessage : \n",false);
        }
    }
}
