/*
 * Chooses between a safe and an immediate destruction strategy.
 */
namespace Lanravex.Data.Events {
    public enum DestroyStrategy {
        SAFE, IMMEDIATE
    }
}
