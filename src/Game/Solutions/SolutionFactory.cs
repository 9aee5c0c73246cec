/*
 * Parses a solution string of space-separated moves, each written as x,z,direction, into a
 * Solution.
 */
using System.Linq;
using Lanravex.Data.Spatial;

namespace Game.Solutions
{
    public static class SolutionFactory
    {

        public static Solution Create(string solutionString)
        {
            // Null or empty input yields no Solution at all rather than an empty one.
            if (!string.IsNullOrEmpty(solutionString))
            {
                string[] movesStrings = solutionString.Split(' ');
                SolutionMove[] moves = movesStrings.Select(ToMove).ToArray();
                return new Solution(moves);
            }
            return null;
        }

        private static SolutionMove ToMove(string moveString)
        {
            string[] moveParts = moveString.Split(',');
            // int.Parse throws on non-numeric coordinates; any parts after the third are ignored.
            int x = int.Parse(moveParts[0]);
            int z = int.Parse(moveParts[1]);
            Direction direction = Direction.ForName(moveParts[2]);
            return new SolutionMove(x, z, direction);
        }

    }
}
