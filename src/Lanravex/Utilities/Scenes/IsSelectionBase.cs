/*
 * Marker that makes scene-view clicks select this object rather than its children.
 */
using UnityEngine;

namespace Lanravex.Utilities.Scenes {

    [SelectionBase]
    public class IsSelectionBase : MonoBehaviour { }

}
