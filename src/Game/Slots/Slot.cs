/*
 * A MonoBehaviour for one cell of a grid board, addressed by integer x and z, that records whether
 * the cell has a platform, whether it is a goal and which Character stands on it. SetNeighbors
 * links the four adjacent cells once the whole grid array exists, and walls are stored per
 * direction through SetWall. Goal changes flip the first child, the platform, by half a turn and
 * remember its rotation. UndoGoalReached writes that rotation back after GoalReached has cleared
 * the flag.
 */
using System;
using UnityEngine;
using Lanravex.Data.Spatial;
using Game.Characters;

namespace Game.Slots
{
    public class Slot : MonoBehaviour
    {

        public int x;
        public int z;

        [SerializeField]
        private bool platform;

        [SerializeField]
        private bool goal;

        [SerializeField]
        private Character character;

        [SerializeField]
        private Neighbors neighbors = new Neighbors();

        [SerializeField]
        private Neighbors walls = new Neighbors();
        /// <summary>
        /// Platform rotation captured after each goal flip; UndoGoalReached writes it back.
        /// </summary>
        private Quaternion originalRotation;

        /// <summary>
        /// slots is indexed [x][z], and the z extent is read from slots[0], so every column is
        /// taken to have that length. Edge cells get null on their outer sides: in a 3x4 grid the
        /// cell at x=2, z=3 has no east neighbor and no north neighbor.
        /// </summary>
        public void SetNeighbors(Slot[][] slots)
        {
            Slot north = z == slots[0].Length - 1 ? null : slots[x][z + 1];
            Slot south = z == 0 ? null : slots[x][z - 1];
            Slot west = x == 0 ? null : slots[x - 1][z];
            Slot east = x == slots.Length - 1 ? null : slots[x + 1][z];
            
            neighbors.north = north != null ? north.gameObject : null;
            neighbors.west = west != null ? west.gameObject : null;
            neighbors.east = east != null ? east.gameObject : null;
            neighbors.south = south != null ? south.gameObject : null;
        }

        public void SetPlatform(bool platform)
        {
            this.platform = platform;
            // The array includes renderers on this object itself as well as on its children; the
            // goal flag is left unchanged here.
            MeshRenderer[] meshRenderers = GetComponentsInChildren<MeshRenderer>();
            foreach (MeshRenderer meshRenderer in meshRenderers)
            {
                meshRenderer.enabled = platform;
            }
        }

        public bool HasPlatform()
        {
            return platform;
        }

        public void SetCharacter(Character character)
        {
            this.character = character;
        }

        public void ClearCharacter()
        {
            this.character = null;
        }

        public bool HasCharacter()
        {
            return this.character != null;
        }

        public Character GetCharacter()
        {
            return this.character;
        }

        public void ToggleGoalStatusAndVisuals()
        {
            SetGoalStatusAndVisuals(!goal);
        }

        public void SetGoalStatusAndVisuals(bool goal)
        {
            bool previousGoal = this.goal;
            // A goal can only exist on a platform, so asking for a goal on a cell without one
            // leaves goal false.
            this.goal = this.platform && goal;
            if (previousGoal != this.goal)
            {
                Transform thePlatform = GetThePlatform();
                // The platform turns 180 degrees about x to show a goal and -180 to take it back.
                // This happens only when the flag actually changed, so repeated calls with the
                // same value do not spin it.
                int rotation = this.goal ? 180 : -180;
                thePlatform.Rotate(rotation, 0, 0);
                originalRotation = thePlatform.rotation;
            }
        }

        public Transform GetThePlatform()
        {
            return transform.GetChild(0);
        }

        public void GoalReached()
        {
            // Clears the flag without rotating the platform.
            goal = false;
        }

        public bool HasGoal()
        {
            return goal;
        }

        public bool IsNeighbor(Slot other)
        {
            int dx = other.x - x;
            int dz = other.z - z;
            // The Manhattan distance must be exactly one, so diagonal cells and the cell itself
            // are not neighbors: (2,3) and (3,3) are neighbors, but (2,3) and (3,4) are not.
            return Math.Abs(dx) + Math.Abs(dz) == 1;
        }

        public Direction GetDirectionToNeighbor(Slot other)
        {
            // Throws SystemException for non-adjacent cells, so callers should check IsNeighbor
            // first.
            if (!IsNeighbor(other))
            {
                throw new SystemException("Not a neighbor: " + other);
            }
            int dx = other.x - x;
            int dz = other.z - z;
            return Direction.Of(dx, dz);
        }

        public Slot GetNeighborInDirection(Direction direction)
        {
            // Uses the neighbor links set by SetNeighbors rather than the coordinates, so it
            // returns null until SetNeighbors has run.
            GameObject associatedSlot = neighbors.GetForDirectionOrNull(direction);
            return associatedSlot == null ? null : associatedSlot.GetComponent<Slot>();
        }

        public void SetWall(Direction direction, GameObject wall)
        {
            walls.SetForDirection(direction, wall);
        }

        public bool HasWallInDirection(Direction direction)
        {
            return GetWallInDirectionOrNull(direction) != null;
        }

        public GameObject GetWallInDirectionOrNull(Direction direction)
        {
            return walls.GetForDirectionOrNull(direction);
        }

        public Direction GetDirectionOfWallOrNull(GameObject wall)
        {
            return walls.GetDirectionOfOrNull(wall);
        }

        public void UndoGoalReached()
        {
            goal = true;
            GetThePlatform().rotation = originalRotation;
        }

        public Vector3 ToPosition()
        {
            // Grid units map one to one onto world x and z, with y fixed at 0.
            return new Vector3(x, 0, z);
        }
    }
}
