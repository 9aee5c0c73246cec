using UnityEngine;

namespace Lanravex.Data.Spatial {

    /// <summary>
    /// One of the four grid directions (north = z + 1, east = x + 1); one instance each, so they
    /// compare by reference. yRotation is the y angle of something facing it (north 0, east 90).
    /// </summary>
    public class Direction {

        public static readonly Direction NORTH = new Direction(0, 1, 0, "north");
        public static readonly Direction EAST = new Direction(1, 0, 90, "east");
        public static readonly Direction SOUTH = new Direction(0, -1, 180, "south");
        public static readonly Direction WEST = new Direction(-1, 0, 270, "west");
        private static readonly Direction[] ALL = { NORTH, EAST, SOUTH, WEST };

        public readonly int x;
        public readonly int z;
        public readonly int yRotation;
        public readonly string name;

        private Direction(int x, int z, int yRotation, string name) {
            this.x = x;
            this.z = z;
            this.yRotation = yRotation;
            this.name = name;
        }

        /// <summary>
        /// The direction of a unit step; null for any other step.
        /// </summary>
        public static Direction Of(int x, int z) {
            foreach (Direction direction in ALL) {
                if (direction.x == x && direction.z == z) {
                    return direction;
                }
            }
            return null;
        }

        /// <summary>
        /// Parses a name as written by <see cref="name"/>; null if unknown.
        /// </summary>
        public static Direction ForName(string name) {
            foreach (Direction direction in ALL) {
                if (direction.name == name) {
                    return direction;
                }
            }
            return null;
        }

        public static Direction Random() {
            return ALL[UnityEngine.Random.Range(0, ALL.Length)];
        }

        /// <summary>
        /// The axis along which a drag on the ground plane moved most, with its sign; ties go to z.
        /// </summary>
        public static Direction GetDominantDirection(Vector3 from, Vector3 to) {
            float dx = to.x - from.x;
            float dz = to.z - from.z;
            if (Mathf.Abs(dx) > Mathf.Abs(dz)) {
                return dx > 0 ? EAST : WEST;
            }
            return dz > 0 ? NORTH : SOUTH;
        }

        public Direction Inverse() {
            return Of(-x, -z);
        }

        public Quaternion ToRotation() {
            return Quaternion.Euler(0, yRotation, 0);
        }

    }

}
