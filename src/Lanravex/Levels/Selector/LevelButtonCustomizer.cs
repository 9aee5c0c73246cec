using Lanravex.Levels.Core;
using UnityEngine;

namespace Lanravex.Levels.Selector {

    /// <summary>
    /// Styles a level button after it is set up.
    /// </summary>
    public abstract class LevelButtonCustomizer : MonoBehaviour {

        public abstract void Customize(LevelButton levelButton, LevelId currentLevelId);

    }

}
