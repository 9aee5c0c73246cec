/*
 * Maps each of the four Direction instances to one GameObject field and back. Directions are
 * compared by reference, so only the shared static instances select a field.
 */
using System;
using UnityEngine;

namespace Lanravex.Data.Spatial {

    /// <summary>
    /// One object (or none) per grid direction.
    /// </summary>
    [Serializable]
    public class Neighbors {

        public GameObject north;
        public GameObject east;
        public GameObject south;
        public GameObject west;

        /// <summary>
        /// A null or unknown direction returns null, the same as an empty slot, so callers cannot
        /// tell the two apart.
        /// </summary>
        public GameObject GetForDirectionOrNull(Direction direction) {
            if (direction == Direction.NORTH) return north;
            if (direction == Direction.EAST) return east;
            if (direction == Direction.SOUTH) return south;
            if (direction == Direction.WEST) return west;
            return null;
        }

        /// <summary>
        /// A direction that matches none of the four leaves every field unchanged.
        /// </summary>
        public void SetForDirection(Direction direction, GameObject gameObject) {
            if (direction == Direction.NORTH) north = gameObject;
            else if (direction == Direction.EAST) east = gameObject;
            else if (direction == Direction.SOUTH) south = gameObject;
            else if (direction == Direction.WEST) west = gameObject;
        }

        /// <summary>
        /// Fields are checked north, east, south, west in turn, so an object stored under two
        /// directions reports the first. The early null check keeps a null argument from matching
        /// an empty slot.
        /// </summary>
        public Direction GetDirectionOfOrNull(GameObject gameObject) {
            if (gameObject == null) return null;
            if (gameObject == north) return Direction.NORTH;
            if (gameObject == east) return Direction.EAST;
            if (gameObject == south) return Direction.SOUTH;
            if (gameObject == west) return Direction.WEST;
            return null;
        }

    }

}
