/*
 * Types that can copy themselves. The self-referencing constraint makes Copy return the
 * implementing type.
 */
namespace Lanravex.Data.Core {
    public interface Duplicable<out T> where T : Duplicable<T> {
        T Copy();
    }
}
