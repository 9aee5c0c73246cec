/*
 * Styles each level-select button by its LevelState and by whether it is the current level.
 * Customize reads the button's id and state, picks a theme for the id, then dispatches to one of
 * four styling methods. Completed buttons tint the theme color. Unlocked buttons use a fixed
 * background with a theme-derived or current-level edge. Unlockable buttons receive the coin
 * expenditure. Locked buttons dim their text. Pressed colors come from a lerp toward a shared
 * pressed color.
 */
using Lanravex.Levels.Core;
using Lanravex.Levels.Selector;
using Game.Assets;
using Game.Coins;
using Game.Levels;
using UnityEngine;
using UnityEngine.UI;

namespace Game.UI.Main {
    public class GameLevelButtonCustomizer : LevelButtonCustomizer {
        public ThemeSelector themeSelector;
        public Expenditure expenditure;
        public Color completedBackgroundColorMultiplier;
        public Color unlockedBackgroundColor;
        public Color unlockedEdgeColorMultiplier;
        public Color lockedBackgroundColor;
        public Color lockedTextColor;
        public Color textColor;
        public Color unlockableBackgroundColor;
        public Color currentEdgeColor;
        public Color pressedBackgroundColor;
        public float pressedBackgroundColorIntensity;

        public override void Customize(LevelButton levelButton, LevelId currentLevelId) {
            var levelId = levelButton.GetLevelId();
            var levelState = levelButton.GetState();
            var theme = themeSelector.SelectTheme(levelId);
            // Only the completed and unlocked branches use the current-level flag; unlockable and
            // locked buttons look the same whether current or not.
            var isCurrentLevel = levelId.Equals(currentLevelId);
            if (levelState == LevelState.COMPLETED)
                CustomizeCompleted(levelButton, theme, isCurrentLevel);
            else if (levelState == LevelState.UNLOCKED)
                CustomizeUnlocked(levelButton, theme, isCurrentLevel);
            else if (levelState == LevelState.UNLOCKABLE)
                CustomizeUnlockable(levelButton);
            else if (levelState == LevelState.LOCKED) CustomizeLocked(levelButton);
        }

        private void CustomizeCompleted(LevelButton lb, Theme theme, bool isCurrentLevel) {
            // Color multiplication is per channel. For example, theme (1, 0.5, 0.2, 1) times
            // multiplier (0.5, 0.5, 0.5, 1) gives (0.5, 0.25, 0.1, 1).
            var backgroundColor = theme.levelButtonColor * completedBackgroundColorMultiplier;
            var pressedColor = ToPressedColor(backgroundColor);
            SetBackgroundColors(lb, backgroundColor, pressedColor);
            SetText(lb);

            // A completed button that is not current hides its decoration entirely, whereas
            // unlocked buttons always show an edge.
            if (isCurrentLevel) SetEdgeColor(lb, currentEdgeColor);
            else lb.decoration.enabled = false;
        }

        private void CustomizeUnlocked(LevelButton lb, Theme theme, bool isCurrentLevel) {
            SetBackgroundColors(lb, unlockedBackgroundColor, ToPressedColor(unlockedBackgroundColor));
            SetText(lb);
            // The current-level edge color overrides the theme-derived one.
            var edgeColor = isCurrentLevel ? currentEdgeColor : theme.levelButtonColor * unlockedEdgeColorMultiplier;
            SetEdgeColor(lb, edgeColor);
        }

        private void CustomizeUnlockable(LevelButton lb) {
            SetBackgroundColors(lb, unlockableBackgroundColor, ToPressedColor(unlockableBackgroundColor));
            // Hands the shared expenditure to the CoinAction component on the button.
            lb.GetComponent<CoinAction>().expenditure = expenditure;
        }

        private void CustomizeLocked(LevelButton lb) {
            // The pressed color equals the background, so pressing a locked button shows no color
            // change.
            SetBackgroundColors(lb, lockedBackgroundColor, lockedBackgroundColor);
            SetText(lb);
            // Set after SetText, because SetText resets the color to textColor.
            lb.GetComponentInChildren<Text>().color = lockedTextColor;
        }

        private Color ToPressedColor(Color backgroundColor) {
            // Color.Lerp clamps the intensity to [0, 1]. At 0 the background is kept, at 1 the
            // pressed color is used, and at 0.3 the result is 30% of the way there.
            return Color.Lerp(backgroundColor, pressedBackgroundColor, pressedBackgroundColorIntensity);
        }

        private void SetBackgroundColors(LevelButton lb, Color normalColor, Color pressedColor) {
            var button = lb.GetComponent<Button>();
            // Highlighted and disabled states reuse the normal color, so only pressing changes the
            // look. A multiplier of 1 leaves the colors unscaled.
            button.colors = new ColorBlock {
                normalColor = normalColor,
                highlightedColor = normalColor,
                pressedColor = pressedColor,
                disabledColor = normalColor,
                colorMultiplier = 1
            };
        }

        /// <summary>
        /// The text colour is restored too, as a reused button may have been dimmed as locked.
        /// </summary>
        private void SetText(LevelButton lb) {
            var text = lb.GetComponentInChildren<Text>();
            // Shows the level number, for example levelNo 7 becomes "7".
            text.text = "" + lb.GetLevelId().levelNo;
            text.color = textColor;
        }

        private void SetEdgeColor(LevelButton lb, Color color) {
            // Enabled before coloring, so a decoration hidden by an earlier completed styling
            // reappears.
            lb.decoration.enabled = true;
            lb.decoration.color = color;
        }
    }
}
