using UnityEngine;

namespace Lanravex.IAP {
    /// <summary>
    /// A store product and the coins it grants (none for ad removal).
    /// </summary>
    public class Purchase : ScriptableObject {
        public string productId;
        public int amount;

        public int GetAmount() => amount;
    }
}
