/*
 * Holds one shared string constant, so every user of this trigger name spells it identically.
 */
namespace Game.Constants {
    public static class Triggers {
        public const string BOUNCED_ON = "bouncedOn";
    }
}
