using System.Collections.Generic;
using System.IO;
using Lanravex.Items;
using Lanravex.Levels.Core;
using Lanravex.Progress;
using UnityEngine;

namespace Game.Persistence {
    /// <summary>
    /// The player's progress: read from the ProgressFile in Awake (before any reader's Awake) and
    /// written on every change.
    /// </summary>
    public class Progress : AbstractProgress {
        private const string FILE_NAME = "progress.json";

        /// <summary>
        /// Level count of pack n at index n - 1; must match the level files.
        /// </summary>
        [SerializeField] private int[] levelCountPerPack = { 6 };
        public int firstCompletionCoins = 10;
        public RegeneratingItem videoHints;

        private ProgressFile file;
        private bool firstCompletion;

        private static string FilePath() {
            return Path.Combine(Application.persistentDataPath, FILE_NAME);
        }

        private void Awake() {
            // No file yet: a new player, on level 1 of pack 1.
            file = File.Exists(FilePath())
                ? JsonUtility.FromJson<ProgressFile>(File.ReadAllText(FilePath()))
                : new ProgressFile(new LevelId(1, 1), new List<LevelId>(), 0, videoHints.NewStatus(), false, false, false);
            videoHints.Track(file.videoHints);
        }

        private void Save() {
            File.WriteAllText(FilePath(), JsonUtility.ToJson(file));
        }

        public LevelId GetCurrentLevel() {
            return file.currentLevel.Copy();
        }

        public void UpdateCurrentLevel(LevelId levelId) {
            file.currentLevel = levelId.Copy();
            Save();
        }

        public int GetLevelCountForPack(int packNo) {
            return levelCountPerPack[packNo - 1];
        }

        public bool IsLastLevel(LevelId levelId) {
            return levelId.levelNo == GetLevelCountForPack(levelId.packNo);
        }

        public override bool IsLevelCompleted(LevelId levelId) {
            return file.completedLevels.Contains(levelId);
        }

        /// <summary>
        /// Level 1 is always unlocked; any other level once the previous one is completed or
        /// skipped.
        /// </summary>
        public override bool IsLevelUnlocked(LevelId levelId) {
            return levelId.levelNo == 1 || IsLevelCompleted(levelId.Previous());
        }

        /// <summary>
        /// Only the first completion of a level earns coins; WasFirstCompletion tells which it was.
        /// </summary>
        public void LevelCompleted(LevelId levelId) {
            firstCompletion = !IsLevelCompleted(levelId);
            if (firstCompletion) {
                file.completedLevels.Add(levelId.Copy());
                file.coins += firstCompletionCoins;
                Save();
            }
        }

        public bool WasFirstCompletion() {
            return firstCompletion;
        }

        /// <summary>
        /// A skipped level counts as completed, which unlocks the next one.
        /// </summary>
        public void SkipLevel(LevelId levelId) {
            if (!IsLevelCompleted(levelId)) {
                file.completedLevels.Add(levelId.Copy());
                Save();
            }
        }

        public int GetCoins() {
            return file.coins;
        }

        public void AddCoins(int amount) {
            file.coins += amount;
            Save();
        }

        public void SubtractCoins(int amount) {
            file.coins -= amount;
            Save();
        }

        public bool HasRemaining(RegeneratingItem item) {
            return item.Remaining() > 0;
        }

        public void Consume(RegeneratingItem item) {
            item.Consume();
            Save();
        }

        public override bool HaveAdsBeenRemoved() {
            return file.noAds;
        }

        public void RemoveAds() {
            file.noAds = true;
            Save();
        }

        public bool HasRatedGame() {
            return file.ratedGame;
        }

        public void SetGameRated() {
            file.ratedGame = true;
            Save();
        }

        /// <summary>
        /// One flag for every social network, the Facebook page included.
        /// </summary>
        public override bool HasVisitedFacebookPage() {
            return file.visitedFacebookPage;
        }

        public bool HasVisitedSocialMediaPage() {
            return file.visitedFacebookPage;
        }

        public void SetVisitedSocialMediaPage() {
            file.visitedFacebookPage = true;
            Save();
        }
    }
}
