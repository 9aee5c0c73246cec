/*
 * Selects which transform property a UI transformation drives: position, rotation or scale.
 */
namespace Lanravex.UI.Core {
    public enum TransformationType {
        POSITION,
        ROTATION,
        SCALE
    }
}
