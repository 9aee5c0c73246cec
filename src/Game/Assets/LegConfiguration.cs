/*
 * Holds the TranslationLegAnimation assets that animate the legs of a move, grouped into ground,
 * flight, bounce and jump transitions. Instances are created from the editor's asset menu and
 * filled in the inspector.
 */
using Game.Moves;
using UnityEngine;

namespace Game.Assets {

    [CreateAssetMenu]
    public class LegConfiguration : ScriptableObject {

        /// <summary>
        /// Legs that start on the ground: walking, stopping, and dropping off into a fall.
        /// </summary>
        public TranslationLegAnimation walk;
        public TranslationLegAnimation stop;
        public TranslationLegAnimation groundToFall;

        /// <summary>
        /// Airborne legs and the transitions out of flying, bouncing and jumping.
        /// </summary>
        public TranslationLegAnimation takeOff;
        public TranslationLegAnimation fly;
        public TranslationLegAnimation land;
        public TranslationLegAnimation flyToFall;
        public TranslationLegAnimation flyToBounce;
        public TranslationLegAnimation bounceToGround;
        public TranslationLegAnimation bounceToBounce;
        public TranslationLegAnimation bounceToFall;
        public TranslationLegAnimation jump;
        public TranslationLegAnimation jumpToBounce;
        public TranslationLegAnimation jumpToFall;
        
    }

}
