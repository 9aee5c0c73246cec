/*
 * Where the current item aligns in a scroll view, read per orientation as horizontal or vertical.
 */
namespace Lanravex.UI.Scroll {
    public enum CurrentItemAlignment {
        LEFT_OR_TOP, CENTER_OR_MIDDLE, RIGHT_OR_BOTTOM
    }
}
