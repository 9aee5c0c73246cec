/*
 * Base component for movement styles: each subclass turns a start slot and a direction into an
 * ordered list of legs.
 */
using System.Collections.Generic;
using Lanravex.Data.Spatial;
using Game.Moves;
using Game.Slots;
using UnityEngine;

namespace Game.Characters
{
    public abstract class CharacterMovement : MonoBehaviour
    {
        public abstract List<Leg> CreateLegs(Slot fromSlot, Direction direction);
    }
}
