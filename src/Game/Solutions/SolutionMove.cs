/*
 * One step of a solution: the grid cell at x,z and the Direction attached to it.
 */
using Lanravex.Data.Spatial;

namespace Game.Solutions
{
    public class SolutionMove
    {

        public readonly int x;
        public readonly int z;
        public readonly Direction direction;

        public SolutionMove(int x, int z, Direction direction)
        {
            this.x = x;
            this.z = z;
            this.direction = direction;
        }

    }
}
