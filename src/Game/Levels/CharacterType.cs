/*
 * Enumerates the six character kinds, marked Serializable so fields of this type can be
 * serialized.
 */
using System;

namespace Game.Levels {
    [Serializable]
    public enum CharacterType {
        SNAIL,
        SPIDER,
        GRASSHOPPER,
        LADYBUG,
        BUTTERFLY,
        BUMBLEBEE
    }
}
