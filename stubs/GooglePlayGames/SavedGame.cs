// Stand-in for Google Play Games saved games (no cloud here): the saved games are kept in memory
// for this process, by file name; every request answers at once. Only what the game calls.
using System;
using System.Collections.Generic;

namespace GooglePlayGames.BasicApi.SavedGame
{
	public enum SavedGameRequestStatus { Success, AuthenticationError }

	public enum ConflictResolutionStrategy { UseMostRecentlySaved }

	public interface ISavedGameMetadata { }

	public struct SavedGameMetadataUpdate
	{
		internal string description;
		internal TimeSpan? playedTime;

		public struct Builder
		{
			SavedGameMetadataUpdate update;
			public Builder WithUpdatedPlayedTime(TimeSpan playedTime) { update.playedTime = playedTime; return this; }
			public Builder WithUpdatedDescription(string description) { update.description = description; return this; }
			public SavedGameMetadataUpdate Build() { return update; }
		}
	}

	public interface ISavedGameClient
	{
		void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy,
			Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
		void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
			Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
		void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);
	}

	class MemorySavedGame : ISavedGameMetadata
	{
		public string filename, description;
		public TimeSpan playedTime;
		public byte[] data = new byte[0];
	}

	class MemorySavedGameClient : ISavedGameClient
	{
		readonly PlayGamesLocalUser user;
		readonly Dictionary<string, MemorySavedGame> games = new Dictionary<string, MemorySavedGame>();

		internal MemorySavedGameClient(PlayGamesLocalUser user) { this.user = user; }

		SavedGameRequestStatus Status { get { return user.authenticated ? SavedGameRequestStatus.Success : SavedGameRequestStatus.AuthenticationError; } }

		/// <summary>
		/// Source and resolution strategy are ignored in this stub, unlike Google Play Games, which
		/// uses them to choose cached or network data and to settle conflicts.
		/// </summary>
		public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy,
			Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
		{
			MemorySavedGame game = null;
			if (Status == SavedGameRequestStatus.Success && !games.TryGetValue(filename, out game))
				games[filename] = game = new MemorySavedGame { filename = filename };
			callback(Status, game);
		}

		/// <summary>
		/// The metadata stays usable after a commit in this stub, whereas Google Play Games closes
		/// it, so a further read or commit there needs a new open.
		/// </summary>
		public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
			Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
		{
			MemorySavedGame game = (MemorySavedGame)metadata;
			if (Status == SavedGameRequestStatus.Success)
			{
				game.data = (byte[])updatedBinaryData.Clone();
				if (updateForMetadata.description != null) game.description = updateForMetadata.description;
				if (updateForMetadata.playedTime.HasValue) game.playedTime = updateForMetadata.playedTime.Value;
				UnityEngine.Debug.Log("Play Games: saved game " + game.filename + " (" + game.data.Length + " bytes)");
			}
			callback(Status, game);
		}

		public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
		{
			completedCallback(Status, Status == SavedGameRequestStatus.Success ? (byte[])((MemorySavedGame)metadata).data.Clone() : null);
		}
	}
}
