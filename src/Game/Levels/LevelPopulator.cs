/*
 * Builds a level's scene objects from a blueprint. PopulateFromBlueprint first clears the previous
 * level, then fills a grid with one slot per cell, platform or not, and links neighbours once
 * every slot exists. Walls are attached to the two slots they separate, characters are placed on
 * their slots, and a SlotSelector over the grid is handed to the InputManager. The returned
 * LevelPopulation lists every slot and wall created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lanravex.Data.Events;
using Lanravex.Data.Spatial;
using Lanravex.Extensions;
using Game.Assets;
using Game.Characters;
using Game.Slots;
using UnityEngine;

namespace Game.Levels
{
    public class LevelPopulator : MonoBehaviour
    {
        private const string NAME_SLOT_PREFIX = "Slot ";

        /// <summary>
        /// Set by PopulateFromBlueprint before the slot and wall prefabs are read from it.
        /// </summary>
        private Theme theme;

        public GameObject level;
        public GameObject slotsParent;
        public GameObject wallsParent;
        public GameObject charactersParent;

        /// <summary>
        /// Indexed by the integer value of the character type, so the array order must follow that
        /// enum.
        /// </summary>
        public GameObject[] characterPrefabsPerTypeOrdinal;

        public LevelPopulation PopulateFromBlueprint(
            LevelBlueprint levelBlueprint, Theme theme, DestroyStrategy destroyStrategy = DestroyStrategy.SAFE
        )
        {
            Clear(destroyStrategy);

            this.theme = theme;

            Slot[][] slots = CreateEmptySlots(levelBlueprint);
            List<Slot> generatedSlots = CreateSlots(slots, levelBlueprint);
            List<GameObject> generatedWalls = CreateWalls(slots, levelBlueprint);
            CreateCharacters(slots, levelBlueprint);

            var slotSelector = new SlotSelector(slots);
            GetComponent<InputManager>().SetSlotSelector(slotSelector);

            return new LevelPopulation(generatedSlots, generatedWalls);
        }

        public void Clear(DestroyStrategy destroyStrategy = DestroyStrategy.SAFE)
        {
            slotsParent.ClearChildren(destroyStrategy);
            wallsParent.ClearChildren(destroyStrategy);
            charactersParent.ClearChildren(destroyStrategy);

            var toBeDestroyed = new List<GameObject>();

            // Any other child of level is also removed, while the three parent objects themselves
            // are kept.
            foreach (Transform child in level.transform)
            {
                if (child.gameObject != slotsParent && child.gameObject != wallsParent &&
                    child.gameObject != charactersParent)
                {
                    toBeDestroyed.Add(child.gameObject);
                }
            }

            // Children are collected first and destroyed afterwards, so the transform is not
            // changed while it is being enumerated. Destroy defers the removal to the end of the
            // frame; DestroyImmediate removes the objects at once.
            if (destroyStrategy == DestroyStrategy.IMMEDIATE)
            {
                toBeDestroyed.ForEach(DestroyImmediate);
            }
            else
            {
                toBeDestroyed.ForEach(Destroy);
            }
        }

        private Slot[][] CreateEmptySlots(LevelBlueprint levelBlueprint)
        {
            // The + 2 makes indices run from 0 to max + 1. Example: a furthest platform at x = 4
            // gives xlen 6 and indices 0 to 5, so a row of empty slots lies past the last
            // platform.
            int xlen = levelBlueprint.GetPlatformMaxX() + 2;
            int zlen = levelBlueprint.GetPlatformMaxZ() + 2;

            var slots = new Slot[xlen][];
            for (var i = 0; i < slots.Length; i++)
            {
                slots[i] = new Slot[zlen];
            }

            return slots;
        }

        private List<Slot> CreateSlots(Slot[][] slots, LevelBlueprint levelBlueprint)
        {
            var generatedSlots = new List<Slot>();

            for (var x = 0; x < slots.Length; x++)
            {
                for (var z = 0; z < slots[x].Length; z++)
                {
                    Slot slot = CreateSlot(levelBlueprint, x, z, slotsParent);
                    slots[x][z] = slot;
                    generatedSlots.Add(slot);
                }
            }

            // A second pass is needed because SetNeighbors reads other cells, which must all exist
            // first.
            for (var x = 0; x < slots.Length; x++)
            {
                for (var z = 0; z < slots[x].Length; z++)
                {
                    slots[x][z].SetNeighbors(slots);
                }
            }
            
            return generatedSlots;
        }

        private Slot CreateSlot(
            LevelBlueprint levelBlueprint, int x, int z, GameObject slotsParent
        )
        {
            GameObject slotGameObject = Instantiate(theme.slotPrefab, slotsParent.transform);
            var slot = slotGameObject.GetComponent<Slot>();
            slot.name = NAME_SLOT_PREFIX + x + "-" + z;

            // The world position equals the grid index, one unit per cell.
            slot.transform.position = new Vector3(x, 0, z);
            // Each platform visual gets a random quarter turn.
            slot.GetThePlatform().transform.rotation = CreateRandomRotation();

            // When no blueprint platform matches this cell, the slot stays empty.
            PlatformBlueprint platform = levelBlueprint.platforms.FirstOrDefault(t => t.x == x && t.z == z);
            bool isPlatform = platform != null;
            
            slot.x = x;
            slot.z = z;
            slot.SetPlatform(isPlatform);
            // A goal is set only on a cell that has a platform.
            slot.SetGoalStatusAndVisuals(isPlatform && platform.goal);

            return slot;
        }

        private Quaternion CreateRandomRotation()
        {
            // The integer Range excludes its maximum, so the angle is 0, 90, 180 or 270.
            return Quaternion.Euler(0, UnityEngine.Random.Range(0, 4) * 90, 0);
        }

        private List<GameObject> CreateWalls(Slot[][] slots, LevelBlueprint levelBlueprint)
        {
            var generatedWalls = new List<GameObject>();

            foreach (WallBlueprint wall in levelBlueprint.walls)
            {
                GameObject wallGameObject = Instantiate(theme.wallPrefab, wallsParent.transform);

                // A wall sits midway between its two cells. Example: cells (2,3) and (3,3) give
                // the position (2.5, 0, 3).
                var wx = (wall.x1 + wall.x2) / 2f;
                var wz = (wall.z1 + wall.z2) / 2f;
                wallGameObject.transform.position = new Vector3(wx, 0, wz);

                // A wall between cells that differ in x is turned 90 degrees, so it stands across
                // that gap.
                var angle = wall.x1 != wall.x2 ? 90 : 0;
                wallGameObject.transform.rotation = Quaternion.Euler(0, angle, 0);

                // Each slot records the wall in the direction that points toward the other slot.
                Direction direction = Direction.Of(wall.x2 - wall.x1, wall.z2 - wall.z1);
                slots[wall.x1][wall.z1].SetWall(direction, wallGameObject);
                slots[wall.x2][wall.z2].SetWall(direction.Inverse(), wallGameObject);

                generatedWalls.Add(wallGameObject);
            }

            return generatedWalls;
        }

        private void CreateCharacters(Slot[][] slots, LevelBlueprint levelBlueprint)
        {
            foreach (CharacterBlueprint characterBlueprint in levelBlueprint.characters)
            {
                GameObject characterPrefab = characterPrefabsPerTypeOrdinal[(int) characterBlueprint.type];
                GameObject characterGameObject = Instantiate(characterPrefab, charactersParent.transform);
                var character = characterGameObject.GetComponent<Character>();
                character.name = characterPrefab.name;

                character.transform.localPosition = new Vector3(characterBlueprint.x, 0, characterBlueprint.z);

                RandomizeAnimationOffset(character);
                RandomizeDirection(character);

                // The blueprint coordinates must fall inside the grid built from the platform
                // extents.
                slots[characterBlueprint.x][characterBlueprint.z].SetCharacter(character);
            }
        }

        private static void RandomizeAnimationOffset(Character character)
        {
            // Starts the idle animation at a random normalized time, so the characters do not move
            // in step.
            character.gameObject.GetComponentInChildren<Animator>().Play("idle", -1, UnityEngine.Random.value);
        }

        private static void RandomizeDirection(Character character)
        {
            Direction direction = Direction.Random();
            character.SetDirection(direction);
            // The logical direction and the model's yaw are set together, so the two match.
            character.transform.rotation = Quaternion.Euler(0, direction.yRotation, 0);
        }
    }
}
