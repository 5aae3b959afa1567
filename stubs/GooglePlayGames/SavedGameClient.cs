// Stand-in for Play Games' saved-game service and its cloud: each player's saved games are kept in
// memory by file name and read back. Every call answers on a later frame; while the player is
// signed out it fails with AuthenticationError. The cloud outlives a device restart (Engine.Reset);
// PlayGamesPlatform.Reset empties it.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;

namespace GooglePlayGames
{
    internal sealed class SavedGameClient : ISavedGameClient
    {
        internal sealed class CloudFile
        {
            public byte[] data = new byte[0];
            public string description = string.Empty;
            public DateTime modified;
        }

        // Keyed by player id and file name, as each account has its own saved games.
        internal static readonly Dictionary<string, CloudFile> cloud = new Dictionary<string, CloudFile>();

        private readonly PlayGamesLocalUser user;

        internal SavedGameClient(PlayGamesLocalUser user)
        {
            this.user = user;
        }

        internal static byte[] Read(string playerId, string filename)
        {
            CloudFile file;
            return cloud.TryGetValue(Key(playerId, filename), out file) ? (byte[])file.data.Clone() : null;
        }

        private static string Key(string playerId, string filename)
        {
            return playerId + "/" + filename;
        }

        // Opening a file that does not exist yet creates it empty, so reading it gives no bytes.
        // With one device there is never a conflict to resolve.
        public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            if (!user.authenticated)
            {
                Engine.Defer(() => callback(SavedGameRequestStatus.AuthenticationError, null));
                return;
            }
            string key = Key(user.id, filename);
            CloudFile file;
            if (!cloud.TryGetValue(key, out file))
            {
                file = new CloudFile { modified = DateTime.UtcNow };
                cloud[key] = file;
            }
            SavedGameMetadata metadata = new SavedGameMetadata(key, file.modified);
            Engine.Defer(() => callback(SavedGameRequestStatus.Success, metadata));
        }

        public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            if (!user.authenticated)
            {
                Engine.Defer(() => callback(SavedGameRequestStatus.AuthenticationError, null));
                return;
            }
            string key = ((SavedGameMetadata)metadata).key;
            CloudFile file = cloud[key];
            // A copy, so that later changes to the caller's array do not reach the cloud.
            file.data = (byte[])updatedBinaryData.Clone();
            if (updateForMetadata.description != null)
                file.description = updateForMetadata.description;
            file.modified = DateTime.UtcNow;
            PlayGamesPlatform.WrittenSavedGames.Add((key, file.data.Length));
            SavedGameMetadata written = new SavedGameMetadata(key, file.modified);
            Engine.Defer(() => callback(SavedGameRequestStatus.Success, written));
        }

        public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
        {
            if (!user.authenticated)
            {
                Engine.Defer(() => completedCallback(SavedGameRequestStatus.AuthenticationError, null));
                return;
            }
            byte[] data = (byte[])cloud[((SavedGameMetadata)metadata).key].data.Clone();
            Engine.Defer(() => completedCallback(SavedGameRequestStatus.Success, data));
        }

        // An opened or written saved game; the time is UTC, as the service gives it.
        private sealed class SavedGameMetadata : ISavedGameMetadata
        {
            internal readonly string key;

            internal SavedGameMetadata(string key, DateTime modified)
            {
                this.key = key;
                LastModifiedTimestamp = modified;
            }

            public DateTime LastModifiedTimestamp { get; private set; }
        }
    }
}
