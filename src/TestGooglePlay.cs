/*
 * Test screen that signs in to Google Play Games and prints timings. Start activates the platform,
 * authenticates and requests a server auth code, with log lines going to sb. Update polls the
 * local user's email, id and name, logging each once when it first turns non-empty. OnGUI shows
 * both logs across the whole screen.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using System.Text;
using System.Diagnostics;

public class TestGooglePlay : MonoBehaviour {
    int nStep = 0;
	void Start () {
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
        .RequireGooglePlus()
        .Build();

        PlayGamesPlatform.InitializeInstance(config);
        // recommended for debugging:
        PlayGamesPlatform.DebugLogEnabled = true;
        // Activate the Google Play Games platform
        PlayGamesPlatform.Activate();

        s.Start();
        // Activate makes Play Games the Social platform, so the local user can be cast to
        // PlayGamesLocalUser.
        user = (PlayGamesLocalUser)Social.localUser;

        user.Authenticate((bool success) =>
        {
            sb.AppendFormat("Authenticate: {0}, {1}ms, Step:{2}\n", success.ToString(), s.ElapsedMilliseconds, nStep);
            if (success)
            {
                s.Reset();
                s.Start();
                // After a successful sign-in, s is restarted, and temp is handed a second auth
                // code request but ignores its result.
                PlayGamesPlatform.Instance.GetServerAuthCode(temp);
            }
            else
            {
                nStep = -1;
            }

        });

        // This request goes out at once, without waiting for authentication, and its line reports
        // s as it stands when the reply comes.
        PlayGamesPlatform.Instance.GetServerAuthCode(
                        (CommonStatusCodes codes, string str) =>
                        {
                            sb.AppendFormat("GetServerAuthCode - {0}, {1}, {2}ms\n", str, codes.ToString(), s.ElapsedMilliseconds);
                        });
        // s3 is never reset, so the field timings in Update count from the end of Start.
        s3.Start();
	}

    void temp(CommonStatusCodes codes, string str)
    {

    }


    string Email;
    string id;
    string userName;
    string output = string.Empty;
    StringBuilder sb = new StringBuilder();
    Stopwatch s = new System.Diagnostics.Stopwatch();
    Stopwatch s3 = new System.Diagnostics.Stopwatch();
    PlayGamesLocalUser user;
    void Update()
    {
        // Each field is read again every frame until it is non-empty, so each one is logged at
        // most once.
        if (string.IsNullOrEmpty(Email))
        {
            Email = user.Email;
            if (!string.IsNullOrEmpty(Email))
            {
                output += string.Format("Email:{0}, {1}ms\n", Email, this.s3.ElapsedMilliseconds);
            }
        }
        if (string.IsNullOrEmpty(id))
        {
            id = user.id;
            if (!string.IsNullOrEmpty(id))
            {
                output += string.Format("id:{0}, {1}ms\n", id, this.s3.ElapsedMilliseconds);
            }
        }
        if (string.IsNullOrEmpty(userName))
        {
            userName = user.userName;
            if (!string.IsNullOrEmpty(userName))
            {
                output += string.Format("userName:{0}, {1}ms\n", userName, this.s3.ElapsedMilliseconds);
            }
        }
    }

    void OnGUI()
    {
        GUI.TextArea(new Rect(0, 0, Screen.width, Screen.height), sb.ToString() + output);
    }
}
