/*
 * Orderings for stepping through a series, including sequential, bouncing and two random variants.
 */
namespace Lanravex.Data.Core {
    public enum SeriesType {
        SEQUENTIAL, BOUNCE, RANDOM, RANDOM_NO_REPEAT
    }
}
