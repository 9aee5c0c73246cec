/*
 * Chooses what happens once an animation ends: nothing, or destroying its game object or
 * component.
 */
namespace Lanravex.Animation {
    public enum AnimationEndAction {
        NONE, DESTROY_GAME_OBJECT, DESTROY_COMPONENT
    }
}
