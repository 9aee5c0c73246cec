using System;
using Lanravex.Assets.Texts.Core;
using Lanravex.Data.Core;
using UnityEngine;
using UnityEngine.UI;

namespace Lanravex.Assets.Texts.Components {

    /// <summary>
    /// Shows one text of a series in this object's Text, in the current language; Next moves on
    /// in the order of seriesType.
    /// </summary>
    [RequireComponent(typeof(Text))]
    public class SeriesText : MonoBehaviour {

        public SeriesType seriesType;
        public Entry[] series;

        private int index;
        private int step = 1;
        private int renderedLanguage = -1;

        private void OnEnable() {
            Render();
        }

        /// <summary>
        /// Follows a language change, such as one made with the debug language keys.
        /// </summary>
        private void Update() {
            if (renderedLanguage != LanguageCache.GetLanguageIndex()) {
                Render();
            }
        }

        public void Next() {
            int count = series.Length;
            if (seriesType == SeriesType.SEQUENTIAL) {
                index = (index + 1) % count;
            } else if (seriesType == SeriesType.BOUNCE) {
                if (index + step < 0 || index + step >= count) step = -step;
                index = Mathf.Clamp(index + step, 0, count - 1);
            } else if (seriesType == SeriesType.RANDOM) {
                index = UnityEngine.Random.Range(0, count);
            } else if (count > 1) {
                // A random other entry, never the current one.
                index = (index + UnityEngine.Random.Range(1, count)) % count;
            }
            Render();
        }

        private void Render() {
            renderedLanguage = LanguageCache.GetLanguageIndex();
            GetComponent<Text>().text = series[index].texts[renderedLanguage];
        }

        /// <summary>
        /// One text of the series, indexed like Language.ALL.
        /// </summary>
        [Serializable]
        public class Entry {
            public string[] texts;
        }

    }

}
