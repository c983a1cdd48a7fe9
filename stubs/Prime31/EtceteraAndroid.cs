// Stand-in for Prime31's Etcetera plug-in (native Android dialogs, toasts, web view, e-mail; no device
// here): what it is asked to show is written to the log. An alert stays open until the host or a test
// answers it with EtceteraAndroid.Answer(button), which raises EtceteraAndroidManager's result events.
using System;
using UnityEngine;

public static class EtceteraAndroid
{
	/// <summary>The open alert: title, message and buttons; null when none is open.</summary>
	public static string alertTitle, alertMessage;
	public static string[] alertButtons;

	public static void showAlert(string title, string message, string positiveButton)
	{
		showAlert(title, message, positiveButton, null);
	}

	public static void showAlert(string title, string message, string positiveButton, string negativeButton)
	{
		alertTitle = title;
		alertMessage = message;
		alertButtons = negativeButton == null ? new[] { positiveButton } : new[] { positiveButton, negativeButton };
		Debug.Log("Alert: " + title + " | " + message + " [" + string.Join("] [", alertButtons) + "]");
	}

	/// <summary>Presses a button of the open alert; any other text dismisses it as cancelled.</summary>
	public static void Answer(string button)
	{
		if (alertButtons == null)
		{
			Debug.Log("Alert: none open");
			return;
		}
		bool pressed = Array.IndexOf(alertButtons, button) >= 0;
		alertTitle = alertMessage = null;
		alertButtons = null;
		if (pressed) EtceteraAndroidManager.RaiseAlertButtonClicked(button);
		else EtceteraAndroidManager.RaiseAlertCancelled();
	}

	public static void showToast(string text, bool useShortDuration)
	{
		Debug.Log("Toast: " + text);
	}

	public static void showWebView(string url)
	{
		Debug.Log("Web view: " + url);
	}

	public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML)
	{
		Debug.Log("E-mail composer: to " + toAddress + " | " + subject + "\n" + text);
	}

	public static void hideProgressDialog() { }
}

public static class EtceteraAndroidManager
{
	public static event Action<string> alertButtonClickedEvent;
	public static event Action alertCancelledEvent;

	internal static void RaiseAlertButtonClicked(string button) { if (alertButtonClickedEvent != null) alertButtonClickedEvent(button); }
	internal static void RaiseAlertCancelled() { if (alertCancelledEvent != null) alertCancelledEvent(); }
}
