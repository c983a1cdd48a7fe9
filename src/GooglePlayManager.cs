/*
 * Wraps Google Play Games sign-in, leaderboards, achievements and cloud saves behind one
 * singleton. Init configures and activates the platform, and a guard flag makes repeat calls do
 * nothing. RegistCallback stores the callbacks that the cloud-save chain reports to. Saving and
 * loading open one shared slot and continue through a chain of callbacks: open, then commit or
 * read, then the registered callback. Reporting scores and achievements passes no result back to
 * the caller.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

public class GooglePlayManager : Singleton<GooglePlayManager>
{
    public delegate void DelegateLoadScoreResult(LeaderboardScoreData score);
    public delegate void DelegateAuthResult(bool bSuccess);
    public delegate void DelegateSaveCloudResult(SavedGameRequestStatus status, ISavedGameMetadata game);
    public delegate void DelegateLoadCloudResult(SavedGameRequestStatus status, byte[] data);

    /// <summary>
    /// Set by RegistCallback; the cloud-save chain calls saveResult and loadResult without a null
    /// check, so RegistCallback must run before SaveDataToCloud or LoadDataToCloud.
    /// </summary>
    DelegateAuthResult authResult;
    DelegateSaveCloudResult saveResult;
    DelegateLoadCloudResult loadResult;

    bool bInit = false;

    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Reads the sign-in state from Social.localUser on every access; nothing is cached here.
    /// </summary>
    public bool IsLogin
    {
        get
        {
            return Social.localUser.authenticated;
        }
    }

    enum AchievementState
    {
        NonSuccess,
        Success
    }

    /// <summary>
    /// Bytes handed to SaveDataToCloud, held until the slot has opened and the commit can write
    /// them; a second save before that replaces them.
    /// </summary>
    byte[] saveData;
    public void Init()
    {
        if (bInit)
            return;
        bInit = true;
        
        Debug.Log("google Active");
        // Saved games are enabled here because the SavedGame client used by the cloud-save methods
        // depends on it.
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().EnableSavedGames().RequireGooglePlus().Build();
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.DebugLogEnabled = true;
        // Activate makes Play Games the active Social platform, which the cast of Social.Active in
        // Logout depends on.
        PlayGamesPlatform.Activate();
    }

    public void RegistCallback(DelegateSaveCloudResult saveResult, DelegateLoadCloudResult loadResult, DelegateAuthResult authResult)
    {
        this.saveResult = saveResult;
        this.loadResult = loadResult;
        this.authResult = authResult;
    }

    public void Login(DelegateAuthResult result)
    {
        // When already signed in the callback answers success at once.
        if (false == Social.localUser.authenticated)
        {
            Social.localUser.Authenticate((bool success) =>
            {
                if (result != null) result(success);
            });
        }
        else if (result != null)
        {
            result(true);
        }
    }

    public void Logout()
    {
        if (Social.localUser.authenticated)
        {
            ((PlayGamesPlatform)Social.Active).SignOut();
        }
    }

    /// <summary>
    /// Returns null when signed out, as GetName does.
    /// </summary>
    public Texture2D GetImage()
    {
        if (Social.localUser.authenticated)
        {
            return Social.localUser.image;
        }
        return null;
    }
    
    public string GetName()
    {
        if (Social.localUser.authenticated)
        {
            return Social.localUser.userName;
        }
        return null;
    }

    public void ShowLeaderboard()
    {
        Social.ShowLeaderboardUI();
    }
    
    public void IncrementScore(string sID, long score)
    {
        // Reads the player's stored all-time score, then reports it plus score: a stored 500 and a
        // score of 30 report 530. When the loaded data is not valid, nothing is reported.
        LoadScores(sID, (LeaderboardScoreData data) => 
        {
            if (data.Valid)
            {
                ReportScore(sID, data.PlayerScore.value + score);
            }
        });
    }
    
    public void ReportScore(string sID, long score)
    {
        PlayGamesPlatform.Instance.ReportScore(score, sID, (bool bSuccess) => 
        {
            
        });
    }
    
    public void LoadScores(string sID, DelegateLoadScoreResult result)
    {
        // Asks for one row centred on the player on the public all-time board; the result is
        // passed on whether it is valid or not, so callers check Valid.
        PlayGamesPlatform.Instance.LoadScores(sID, LeaderboardStart.PlayerCentered, 1, LeaderboardCollection.Public, LeaderboardTimeSpan.AllTime, (LeaderboardScoreData score) =>
        {
            if (result != null) result(score);
        });
    }

    public void ShowAchievement()
    {
        Social.ShowAchievementsUI();
    }

    public void ReportAchievement(string sKey, double progress)
	{
		// Completion is sent once per key: after a successful report at 100, PlayerPrefs stores 1
		// under the same key and later completions return early. PlayerPrefs.GetInt returns 0 for
		// an unset key, so the first completion is sent.
		if (progress >= 100.0 )
        {
            if (PlayerPrefs.GetInt(sKey) == 1)
                return;
			Social.ReportProgress (sKey, progress, (bool success) => {
				if(success)
				{
					PlayerPrefs.SetInt(sKey, 1);
				}
			});
		}
        else
        {
			// Partial progress is sent every time and its result is ignored.
			Social.ReportProgress (sKey, progress, (bool success) => {
			});
		}
	}

    public bool SaveDataToCloud(byte[] _saveData)
    {
        // False means nothing was started and no callback will come; true means the result arrives
        // later through saveResult.
        if (false == Social.localUser.authenticated)
            return false;
        
        saveData = _saveData;

        string filename = "pixel_arms"; //디폴트 파일 사용
        ISavedGameClient savedGames = PlayGamesPlatform.Instance.SavedGame; //안드로이드단
        // Save and load share one slot name and resolve conflicts by keeping the latest save.
        savedGames.OpenWithAutomaticConflictResolution(filename, DataSource.ReadCacheOrNetwork, ConflictResolutionStrategy.UseMostRecentlySaved, OnSavedGameOpenedToSave);

        return true;
    }

    void OnSavedGameOpenedToSave(SavedGameRequestStatus status, ISavedGameMetadata game)
    {
        // A failed open reports its status and metadata and skips the write.
        if (status != SavedGameRequestStatus.Success)
        {
            saveResult(status, game);
            return;
        }

        ISavedGameClient savedGames = PlayGamesPlatform.Instance.SavedGame;
        SavedGameMetadataUpdate.Builder builder = new SavedGameMetadataUpdate.Builder();
        // Played time is set to the current time of day, so it ranges from zero to under 24 hours;
        // conflicts are resolved by save time, not by it.
        builder = builder
            .WithUpdatedPlayedTime(System.DateTime.Now.TimeOfDay)
            .WithUpdatedDescription("Saved game at " + System.DateTime.Now);

        SavedGameMetadataUpdate updatedMetadata = builder.Build();

        // The commit writes the held bytes with the new metadata; OnSavedGameWritten then forwards
        // the outcome.
        savedGames.CommitUpdate(game, updatedMetadata, saveData, OnSavedGameWritten);//안드로이드단 데이터와 비교 후 commit
    }

    void OnSavedGameWritten(SavedGameRequestStatus status, ISavedGameMetadata game)
    {
        saveResult(status, game);
    }

    public bool LoadDataToCloud()
    {
        // As with saving, false means no request and no callback; otherwise loadResult is called
        // later.
        if (false == Social.localUser.authenticated)
            return false;

        string filename = "pixel_arms"; //디폴트 파일 사용
        ISavedGameClient savedGames = PlayGamesPlatform.Instance.SavedGame; //안드로이드단
        // Uses the same slot name and conflict rule as SaveDataToCloud, so saving and loading work
        // on one slot.
        savedGames.OpenWithAutomaticConflictResolution(filename, DataSource.ReadCacheOrNetwork, ConflictResolutionStrategy.UseMostRecentlySaved, OnSavedGameOpenedToLoad);

        return true;
    }

    void OnSavedGameOpenedToLoad(SavedGameRequestStatus status, ISavedGameMetadata game)
    {
        if (status != SavedGameRequestStatus.Success)
        {
            // A failed open reports null data instead of reading.
            loadResult(status, null);
            return;
        }

        ISavedGameClient savedGames = PlayGamesPlatform.Instance.SavedGame;
        savedGames.ReadBinaryData(game, OnSavedGameDataLoad);
    }

    void OnSavedGameDataLoad(SavedGameRequestStatus status, byte[] data)
    {
        loadResult(status, data);
    }
}
