/*
 * Holds a level's solution as a fixed array of moves; the move count is the array length.
 */
namespace Game.Solutions
{
    public class Solution
    {

        public readonly SolutionMove[] moves;

        public Solution(SolutionMove[] moves)
        {
            this.moves = moves;
        }

        public int GetMoveCount()
        {
            return moves.Length;
        }

    }
}
