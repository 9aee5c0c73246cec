/*
 * Tag name strings, kept in one place so every lookup uses the same spelling.
 */
namespace Lanravex.Constants {
    public static class LanravexTags {
        public const string FX = "Fx";
        public const string EDIT = "Edit";
        public const string DEBUG_OPTIONS = "Debug Options";
    }
}
