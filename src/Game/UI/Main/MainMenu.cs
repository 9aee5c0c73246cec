/*
 * The main menu. It implements LevelButtonCallback, so level buttons report starts and unlocks
 * back to it. It scrolls the level selector to the current level and starts or resumes levels. It
 * pays one-time coin rewards for rating the game and for visiting a social media page, and routes
 * to the shop and settings. The selector's transition hooks are forwarded, and the social media
 * panel is hidden each time the menu appears.
 */
using Lanravex.Assets.Core;
using Lanravex.Audio;
using Lanravex.Externals;
using Lanravex.Levels.Selector;
using Lanravex.UI.Core;
using Lanravex.UI.Scroll;
using Game.Assets;
using Game.Audio;
using Game.Coins;
using Game.Levels;
using Game.Persistence;
using Game.Tracking;
using Game.UI.Common;
using Game.UI.Game;
using Game.UI.Settings;
using Game.Undos;
using UnityEngine;
using LevelId = Lanravex.Levels.Core.LevelId;

namespace Game.UI.Main {
    public class MainMenu : Menu, LevelButtonCallback {
        public Progress progress;
        public LevelStarter levelStarter;
        public CurrentLevel currentLevel;
        public GameFx fx;
        public External external;
        public GameAnalytics analytics;
        public CoinInventory coinInventory;
        public DynamicScroll levelSelector;
        public IntegerAsset rewardAmount;
        public LevelButtonInstantiator levelButtonInstantiator;
        public SocialMediaMenu socialMediaMenu;

        public void RefreshForCurrentLevel() {
            var levelId = currentLevel.id;
            levelButtonInstantiator.SetCurrentLevel(levelId);
            var levelCount = progress.GetLevelCountForPack(levelId.packNo);
            // Level numbers start at 1 and selector indices at 0, so level 1 maps to index 0. The
            // pack's level count bounds the list.
            levelSelector.RefreshForIndex(levelId.levelNo - 1, levelCount);
        }

        public void StartOrResumeLevel(LevelId levelId) {
            fx.Play(fx.button);
            levelStarter.StartOrResumeLevel(levelId);
            currentLevel.Persist();
            menus.Transition<GameMenu>(null);
        }

        public void LevelUnlocked(LevelId levelId) {
            // Unlocking a level marks the level before it, as given by Previous(), as skipped.
            var skippedLevelId = levelId.Previous();
            progress.SkipLevel(skippedLevelId);
            // Redraws the selector in place so the changed button states show.
            levelSelector.RefreshInline();
            analytics.LevelSkipped(skippedLevelId, GameAnalytics.MENU_MAIN);
        }

        public void ResumeClicked() {
            menus.Transition<GameMenu>(null);
        }

        public void RateClicked() {
            external.Rate(ReturnedAfterRatingGame);
        }

        public void ReturnedAfterRatingGame() {
            // The rated flag makes the reward one-time, no matter how often the rating flow
            // returns.
            if (!progress.HasRatedGame()) {
                progress.SetGameRated();
                progress.AddCoins(rewardAmount.value);
                coinInventory.AnimateIfCoinsChanged();
            }
        }

        public void SocialMediaClicked() {
            socialMediaMenu.ToggleAnimating();
        }

        public void FacebookClicked() {
            external.OpenSocialMedia(External.FACEBOOK, ReturnedFromSocialMedia);
        }

        public void TwitterClicked() {
            external.OpenSocialMedia(External.TWITTER, ReturnedFromSocialMedia);
        }

        public void InstagramClicked() {
            external.OpenSocialMedia(External.INSTAGRAM, ReturnedFromSocialMedia);
        }

        private void ReturnedFromSocialMedia() {
            // One flag covers all three networks, so only the first return from any of them pays
            // coins.
            if (progress.HasVisitedSocialMediaPage()) return;

            progress.SetVisitedSocialMediaPage();
            progress.AddCoins(rewardAmount.value);
            coinInventory.AnimateIfCoinsChanged();
        }

        public void ShopClicked() {
            menus.Transition<Shop.ShopMenu>(null);
        }

        public void SettingsClicked() {
            menus.Transition<SettingsMenu>(null);
        }

        public override void TransitionInStarting() {
            levelSelector.TransitionInStarting();
            // The social media panel always starts hidden when the menu appears, with no
            // animation.
            socialMediaMenu.HideInstantly();
        }

        public override void TransitionInDone() {
            levelSelector.TransitionInDone();
        }
    }
}
