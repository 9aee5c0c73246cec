namespace Lanravex.Data.Curves {
    /// <summary>
    /// Shape of a progress from 0 to 1: straight, or fast then easing out along a quarter sine.
    /// </summary>
    public enum Curve {
        LINEAR, SINE_OUT
    }
}
