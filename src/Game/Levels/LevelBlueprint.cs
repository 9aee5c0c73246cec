/*
 * Describes a level layout as serializable lists of platforms, walls and characters plus metadata
 * holding the solution and pointer count. Blueprints are built only through Standardized, which
 * shifts every entity by the same offset so the smallest platform x and z both become 1. The
 * extent queries read the platform list only, so walls and characters never widen the bounds.
 * Every query that uses Min or Max needs at least one platform, because Enumerable.Min and Max
 * throw on an empty sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Serialization;

namespace Game.Levels
{
    [Serializable]
    public class LevelBlueprint
    {
        public List<PlatformBlueprint> platforms;
        public List<WallBlueprint> walls;
        public List<CharacterBlueprint> characters;
        public LevelMetadata metadata;

        /// <summary>
        /// Private so every blueprint passes through Standardized.
        /// </summary>
        LevelBlueprint(List<PlatformBlueprint> platforms, List<WallBlueprint> walls, List<CharacterBlueprint> characters, LevelMetadata metadata)
        {
            this.platforms = platforms;
            this.walls = walls;
            this.characters = characters;
            this.metadata = metadata;
        }

        public static LevelBlueprint Standardized(List<PlatformBlueprint> platforms, List<WallBlueprint> walls, List<CharacterBlueprint> characters, LevelMetadata metadata)
        {
            var blueprint = new LevelBlueprint(platforms, walls, characters, metadata);
            blueprint.Standardize();

            return blueprint;
        }

        /// <summary>
        /// Shifts platforms, characters and walls together, so their positions relative to one
        /// another are kept. For example, minX -2 and minZ 3 give dx 3 and dz -2, and a platform at
        /// (-2, 3) moves to (1, 1).
        /// </summary>
        void Standardize()
        {
            var minX = GetPlatformMinX();
            var minZ = GetPlatformMinZ();

            // Already-aligned layouts are left untouched.
            if (minX != 1 || minZ != 1)
            {
                var dx = 1 - minX;
                var dz = 1 - minZ;


                foreach (var platform in platforms)
                {
                    platform.Move(dx, dz);
                }

                foreach (var character in characters)
                {
                    character.Move(dx, dz);
                }

                foreach (var wall in walls)
                {
                    wall.Move(dx, dz);
                }
            }
        }

        public int GetPlatformMinX()
        {
            return platforms.Min(p => p.x);
        }

        public int GetPlatformMaxX()
        {
            return platforms.Max(p => p.x);
        }

        public int GetPlatformMinZ()
        {
            return platforms.Min(p => p.z);
        }

        public int GetPlatformMaxZ()
        {
            return platforms.Max(p => p.z);
        }

        public int CountGoals()
        {
            // Counts the platforms marked as goals.
            return platforms.Count(p => p.goal);
        }

        /// <summary>
        /// Compares the platform bounding boxes; for two standardized blueprints the minimums are
        /// both 1, so only the maximums can differ.
        /// </summary>
        public bool HasDifferentPlatformExtremesThan(LevelBlueprint other)
        {
            return GetPlatformMinX() != other.GetPlatformMinX()
                   || GetPlatformMaxX() != other.GetPlatformMaxX()
                   || GetPlatformMinZ() != other.GetPlatformMinZ()
                   || GetPlatformMaxZ() != other.GetPlatformMaxZ();
        }
    }

    /// <summary>
    /// Base for entities that sit on one grid cell at (x, z); Move shifts that cell by the given
    /// offset.
    /// </summary>
    public abstract class PositionedEntity
    {
        public int x;
        public int z;

        protected PositionedEntity(int x, int z)
        {
            this.x = x;
            this.z = z;
        }

        public void Move(int dx, int dz)
        {
            x += dx;
            z += dz;
        }
    }

    [Serializable]
    public class PlatformBlueprint : PositionedEntity
    {
        public bool goal;

        public PlatformBlueprint(int x, int z, bool goal) : base(x, z)
        {
            this.goal = goal;
        }
    }

    /// <summary>
    /// A wall stored as two (x, z) coordinate pairs; Move shifts both pairs by the same offset.
    /// </summary>
    [Serializable]
    public class WallBlueprint
    {
        public int x1, z1;
        public int x2, z2;

        public WallBlueprint(int x1, int z1, int x2, int z2)
        {
            this.x1 = x1;
            this.z1 = z1;
            this.x2 = x2;
            this.z2 = z2;
        }

        public void Move(int dx, int dz)
        {
            x1 += dx;
            x2 += dx;
            z1 += dz;
            z2 += dz;
        }
    }

    [Serializable]
    public class CharacterBlueprint : PositionedEntity
    {
        public CharacterType type;

        public CharacterBlueprint(int x, int z, CharacterType type) : base(x, z)
        {
            this.type = type;
        }
    }

    /// <summary>
    /// Solution text that Pointers passes to SolutionFactory, plus the number of opening moves
    /// guided by the tutorial pointer.
    /// </summary>
    [Serializable]
    public class LevelMetadata
    {
        public string solutionString;
        public int pointerCount;

        public LevelMetadata(string solutionString, int pointerCount)
        {
            this.solutionString = solutionString;
            this.pointerCount = pointerCount;
        }

        /// <summary>
        /// Resets the solution text to string.Empty and the pointer count to zero.
        /// </summary>
        public void Clear()
        {
            solutionString = string.Empty;
            pointerCount = 0;
        }
    }
}
