/*
 * A queue of legs played in order for one character. The head leg advances on each Apply and is
 * removed when done, with its spill time carried into the next leg. Each leg is added to
 * startedLegs on the first frame it runs, and MoveSequence reads and clears that list.
 */
using System.Collections.Generic;
using Game.Characters;

namespace Game.Moves {

    public class Legs {

        private List<Leg> legs;
        private List<Leg> startedLegs;
        private bool legJustChanged;

        public Legs(List<Leg> legs) {
            this.legs = legs;
            startedLegs = new List<Leg>();
            legJustChanged = true;
        }

        //Apply the next leg, returns true if move has finished.
        public bool Apply(Character character, float deltaTime) {
            // An empty list returns false every time, so a Legs built from an empty list never
            // reports completion.
            if (legs.Count > 0) {
                Leg leg = legs[0];

                if (legJustChanged) {
                    startedLegs.Add(leg);
                    legJustChanged = false;
                }

                leg.Apply(character, deltaTime);

                if (leg.IsDone()) {
                    float spillTime = leg.GetSpillTime();
                    legs.RemoveAt(0);
                    if (legs.Count == 0)
                        return true;
                    legJustChanged = true;
                    // The next leg starts in the same call with the finished leg's spill time as
                    // its delta, so several short legs can complete in one frame.
                    return Apply(character, spillTime);
                }
            }
            return false;
        }

        public List<Leg> GetStartedLegs() {
            return startedLegs;
        }

        public void ClearStartedLegs() {
            startedLegs.Clear();
        }

    }

}
