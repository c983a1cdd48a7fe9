// Stand-in for Google Play Games (sign-in, leaderboards, achievements; no Google service here):
// sign-in succeeds at once as a local player; scores and achievements are kept in memory; the
// platform's screens are only written to the log. Only what the game calls.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		static PlayGamesPlatform instance;
		readonly PlayGamesLocalUser user = new PlayGamesLocalUser();
		readonly Dictionary<string, long> scores = new Dictionary<string, long>();
		readonly Dictionary<string, double> achievements = new Dictionary<string, double>();
		ISavedGameClient savedGame;

		public static bool DebugLogEnabled { get; set; }

		public static PlayGamesPlatform Instance
		{
			get { if (instance == null) instance = new PlayGamesPlatform(); return instance; }
		}

		/// <summary>
		/// The configuration is ignored in this stub, unlike Google Play Games, where it sets up
		/// the client the platform uses, saved games included.
		/// </summary>
		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
			if (instance == null) instance = new PlayGamesPlatform();
		}

		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser { get { return user; } }

		public ISavedGameClient SavedGame
		{
			get { if (savedGame == null) savedGame = new MemorySavedGameClient(user); return savedGame; }
		}

		public void SignOut()
		{
			user.authenticated = false;
			Debug.Log("Play Games: signed out");
		}

		/// <summary>
		/// The code handed back is always empty in this stub, unlike Google Play Games, which gives
		/// a server auth code to a signed-in player.
		/// </summary>
		public void GetServerAuthCode(Action<CommonStatusCodes, string> callback)
		{
			callback(user.authenticated ? CommonStatusCodes.Success : CommonStatusCodes.SignInRequired, string.Empty);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (user.authenticated)
			{
				double old;
				if (!achievements.TryGetValue(achievementID, out old) || progress > old) achievements[achievementID] = progress;
				Debug.Log("Play Games: achievement " + achievementID + " " + progress);
			}
			if (callback != null) callback(user.authenticated);
		}

		/// <summary>
		/// Keeps only the highest score per board here, whatever order the leaderboard is set to
		/// rank by, and nothing reaches a server.
		/// </summary>
		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (user.authenticated)
			{
				long old;
				if (!scores.TryGetValue(board, out old) || score > old) scores[board] = score;
				Debug.Log("Play Games: score " + board + " " + score);
			}
			if (callback != null) callback(user.authenticated);
		}

		/// <summary>
		/// Start, rowCount, collection and timeSpan are ignored in this stub: the data holds only
		/// the local player's best score, ranked 1, with a count of 0 or 1, where Google Play Games
		/// returns a page of the board's scores.
		/// </summary>
		public void LoadScores(string leaderboardId, LeaderboardStart start, int rowCount, LeaderboardCollection collection,
			LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback)
		{
			long value;
			bool has = scores.TryGetValue(leaderboardId, out value);
			callback(new LeaderboardScoreData(leaderboardId, user.authenticated ? ResponseStatus.Success : ResponseStatus.NotAuthorized,
				has ? 1UL : 0UL, new PlayGamesScore(leaderboardId, user.id, value, has ? 1 : 0)));
		}

		public void ShowAchievementsUI()
		{
			Debug.Log("Play Games: achievements screen [" + string.Join(", ", achievements.Select(a => a.Key + "=" + a.Value)) + "]");
		}

		public void ShowLeaderboardUI()
		{
			Debug.Log("Play Games: leaderboards screen [" + string.Join(", ", scores.Select(s => s.Key + "=" + s.Value)) + "]");
		}
	}

	public class PlayGamesLocalUser : ILocalUser
	{
		public bool authenticated { get; internal set; }

		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			Debug.Log("Play Games: signed in as " + userName);
			if (callback != null) callback(true);
		}

		public string userName { get { return authenticated ? "LocalPlayer" : string.Empty; } }
		public string id { get { return authenticated ? "local" : string.Empty; } }
		public string Email { get { return string.Empty; } }
		public Texture2D image { get { return null; } }
	}

	class PlayGamesScore : IScore
	{
		public PlayGamesScore(string board, string user, long score, int place)
		{
			leaderboardID = board; userID = user; value = score; rank = place;
		}
		public string leaderboardID { get; private set; }
		public string userID { get; private set; }
		public long value { get; private set; }
		public int rank { get; private set; }
		public string formattedValue { get { return value.ToString(); } }
	}
}

namespace GooglePlayGames.BasicApi
{
	public enum CommonStatusCodes { Success, SignInRequired }

	public enum ResponseStatus { Success, NotAuthorized }

	public class PlayerStats { }

	public class LeaderboardScoreData
	{
		internal LeaderboardScoreData(string id, ResponseStatus status, ulong count, IScore playerScore)
		{
			Id = id; Title = id; Status = status; ApproximateCount = count; PlayerScore = playerScore;
		}
		public bool Valid { get { return Status == ResponseStatus.Success; } }
		public ResponseStatus Status { get; private set; }
		public ulong ApproximateCount { get; private set; }
		public string Title { get; private set; }
		public string Id { get; private set; }
		public IScore PlayerScore { get; private set; }
	}

	public class PlayGamesClientConfiguration
	{
		public class Builder
		{
			public Builder EnableSavedGames() { return this; }
			public Builder RequireGooglePlus() { return this; }
			public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
		}
	}
}
