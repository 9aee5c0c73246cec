/*
 * Colors a Button with selectedColor when its language matches the one LanguageCache reports, and
 * with defaultColor otherwise. The same color goes to the normal, highlighted and disabled states.
 * Other states keep their colors.
 */
using Lanravex.Assets.Texts.Core;
using UnityEngine;
using UnityEngine.UI;

namespace Lanravex.Utilities.Core {

    [RequireComponent(typeof(Button))]
    public class LanguageButton : MonoBehaviour {

        public LanguageEnum language;
        public Color defaultColor;
        public Color selectedColor;

        public void Refresh() {
            Button button = GetComponent<Button>();

            ColorBlock colors = button.colors;
            Color color = LanguageCache.GetLanguage().enumValue == language ? selectedColor : defaultColor;
            colors.normalColor = color;
            colors.highlightedColor = color;
            colors.disabledColor = color;
            button.colors = colors;
        }

    }

}
