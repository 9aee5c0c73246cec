using UnityEngine;
using UnityEngine.UI;

namespace Lanravex.Items {

    /// <summary>
    /// Shows the time to the item's next charge as m:ss, empty when full; Highlight colours it red
    /// for a second.
    /// </summary>
    [RequireComponent(typeof(Text))]
    public class RegenerationTimer : MonoBehaviour {

        public RegeneratingItem item;

        private Color normalColor;
        private float highlightLeft;

        private void Awake() {
            normalColor = GetComponent<Text>().color;
        }

        private void Update() {
            Refresh();
            if (highlightLeft > 0) {
                highlightLeft -= Time.unscaledDeltaTime;
                if (highlightLeft <= 0) GetComponent<Text>().color = normalColor;
            }
        }

        public void Refresh() {
            var left = item.TimeToNext();
            GetComponent<Text>().text = left.Ticks > 0 ? (int) left.TotalMinutes + ":" + left.Seconds.ToString("00") : "";
        }

        public void Highlight() {
            highlightLeft = 1;
            GetComponent<Text>().color = Color.red;
        }

    }

}
