/*
 * Runs a Unity login screen on the Parse SDK. Start shows the app version and disables both test
 * buttons; Update copies the signed-in user's name to a label each frame and, when Space is
 * pressed, starts an async sign-up that logs only on failure. Quitting logs the user out, and
 * GameStart loads the main scene.
 */
using UnityEngine;

using System.Collections.Generic;
using System.Threading.Tasks;
using Parse;

public class LoginManager : MonoBehaviour
{
	// 뜰 곳 설정
	public UILabel				appVersion;
	public UILabel				currentUserName;
	public UIButton				test_btn;
	public UIButton				test_btn2;

	private void Start()
	{
		appVersion.text = Singleton<DataManager>.Instance.appVersion;

		test_btn2.enabled = false;
		test_btn.enabled = false;
	}

	void Update()
	{
		// The check runs every frame, so the label follows any login. With no user, the label
		// keeps its last text.
		if (ParseUser.CurrentUser != null)
		{
			currentUserName.text = ParseUser.CurrentUser.Username;
		}
		
		if (Input.GetKeyDown(KeyCode.Space))
		{
			Task signUpTask = new ParseUser()
			{
				Username	= "DDD",
				Password	= "YOUR_TEST_PASSWORD",
			}.SignUpAsync();

			signUpTask.ContinueWith(task =>
			{
				if (task.IsFaulted || task.IsCanceled)
				{
					Debug.Log("SignUp failed");
				}
			});
		}
	}

	void Logger()
	{
		var dict = new Dictionary<string, object>();
		ParseCloud.CallFunctionAsync<string>("Logger", dict).ContinueWith(task =>
		{
			if (task.IsFaulted || task.IsCanceled)
			{
				Debug.Log("failtd");
				// The inner exceptions of a faulted task are each read as a ParseException so that
				// its message and code can be logged.
				if (task.IsFaulted)
				foreach (var e in task.Exception.InnerExceptions)
				{
					var parseException = (ParseException)e;
					Debug.Log(parseException.Message + " / " + parseException.Code + ", " + parseException.Data);
				}
			}
			else
			{
				Debug.Log("done");
			}
		});

		ParseUser u = new ParseUser();
	}

	// 게임 시작
	public void GameStart()
	{
		Debug.Log("GameStart");

		Application.LoadLevel("GameMain");
	}

	void OnApplicationQuit()
	{
		Debug.Log("Quit");

		ParseUser.LogOut();
	}

	public void Login()
	{
		Debug.Log("Login");

	}

	public void SignUp()
	{
		Debug.Log("SignUp");
	}

	// 비밀번호 리셋
	public void ResetPassword()
	{
		Debug.Log("ResetPassword");
	}
}
