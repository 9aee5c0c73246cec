/*
 * The axis along which a scroll view moves, horizontal or vertical.
 */
namespace Lanravex.UI.Scroll {
    public enum ScrollOrientation {
        HORIZONTAL, VERTICAL
    }
}
