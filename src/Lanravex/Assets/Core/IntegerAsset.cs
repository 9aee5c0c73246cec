using UnityEngine;

namespace Lanravex.Assets.Core {

    /// <summary>
    /// A shared integer setting, such as a cost or a reward.
    /// </summary>
    public class IntegerAsset : ScriptableObject {

        public int value;

    }

}
