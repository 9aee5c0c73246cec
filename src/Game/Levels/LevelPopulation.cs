/*
 * Holds the slots and walls that the populator created for one level; the intro animation uses
 * them.
 */
using System.Collections.Generic;
using Game.Slots;
using UnityEngine;

namespace Game.Levels
{
    public class LevelPopulation
    {
        public readonly List<Slot> slots;
        public readonly List<GameObject> walls;

        public LevelPopulation(List<Slot> slots, List<GameObject> walls)
        {
            this.slots = slots;
            this.walls = walls;
        }
    }
}
