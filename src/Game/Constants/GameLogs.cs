/*
 * Holds one shared static flag, SOLUTION, which starts false and can be changed at runtime.
 */
namespace Game.Constants
{
    public static class GameLogs
    {
        public static bool SOLUTION = false;
    }
}
