using System;
using UnityEngine;

namespace Lanravex.Data.Core {

    /// <summary>
    /// A serializable array of GameObjects, for use as an element of another array.
    /// </summary>
    [Serializable]
    public class GameObjects {

        public GameObject[] values;

    }

}
