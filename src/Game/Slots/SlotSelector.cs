/*
 * Finds which character-occupied board cell a world position points at. The constructor flattens
 * the [x][z] grid into one array in x-major order. GetSelectedSlotOrNull filters that array to
 * cells with a character and takes the one nearest in the XZ plane. It accepts that cell only if
 * the position lies inside a square around it.
 */
using System.Linq;
using UnityEngine;

namespace Game.Slots
{
    public class SlotSelector
    {
        private Slot[] slots;

        public SlotSelector(Slot[][] slots)
        {
            // The array size is taken from slots[0], so the grid must be rectangular.
            this.slots = new Slot[slots.Length * slots[0].Length];
            int i = 0;
            for (var x = 0; x < slots.Length; x++)
            {
                for (var z = 0; z < slots[0].Length; z++)
                {
                    this.slots[i++] = slots[x][z];
                }
            }
        }

        public Slot GetSelectedSlotOrNull(Vector3 worldPosition, float distanceThreshold)
        {
            // The filter runs on every call, so it reflects characters that have moved since
            // construction.
            Slot[] characterSlots = slots.Where(it => it.HasCharacter()).ToArray();
            if (characterSlots.Length == 0)
            {
                return null; // No character on board
            }
            Slot nearestCharacterSlot = GetNearestCharacterSlot(characterSlots, worldPosition);
            float distanceToNearestX = Mathf.Abs(worldPosition.x - nearestCharacterSlot.x);
            float distanceToNearestZ = Mathf.Abs(worldPosition.z - nearestCharacterSlot.z);
            // Both axis tests are strict, and together they form a square of half-width
            // distanceThreshold. With threshold 0.5, point (2.3, 4.6) selects cell (2,5) with
            // offsets 0.3 and 0.4. If (2,5) is nearest to point (2.5, 5), nothing is selected,
            // because 0.5 is not below 0.5.
            bool withinXDistanceThreshold = distanceToNearestX < distanceThreshold;
            bool withinZDistanceThreshold = distanceToNearestZ < distanceThreshold;
            return withinXDistanceThreshold && withinZDistanceThreshold ? nearestCharacterSlot : null;
        }

        private Slot GetNearestCharacterSlot(Slot[] characterSlots, Vector3 worldPosition)
        {
            Slot nearestSlot = null;
            float nearestDistance = 0;
            foreach (var charSlot in characterSlots)
            {
                float distance = CalculateDistance(charSlot, worldPosition);
                // The null check seeds the search with the first cell; on a tie the earlier cell
                // in x-major order is kept.
                if (nearestSlot == null || distance < nearestDistance)
                {
                    nearestSlot = charSlot;
                    nearestDistance = distance;
                }
            }
            return nearestSlot;
        }

        private float CalculateDistance(Slot characterSlot, Vector3 worldPosition)
        {
            // The y coordinate is ignored, so distance is measured on the board plane.
            Vector2 slotPosition = new Vector2(characterSlot.x, characterSlot.z);
            Vector2 touchPosition = new Vector2(worldPosition.x, worldPosition.z);
            return Vector2.Distance(slotPosition, touchPosition);
        }

    }
}
