/*
 * Extends Fx with the game's sound clips and picks which clip to play for each leg of a move.
 * PlayLegAudio switches on the leg's type. Walk and fly legs go to helpers that choose a clip by
 * the character's type, while each other handled type maps to one shared clip. Leg types not
 * listed in the switch play nothing.
 */
using Lanravex.Audio;
using Lanravex.Utilities.Core;
using Game.Characters;
using Game.Levels;
using Game.Moves;
using UnityEngine;

namespace Game.Audio {
    
    public class GameFx : Fx {
        
        public AudioClip allLevelsCompleted;
        public AudioClip bounce;
        public AudioClip button;
        public AudioClip characterSelected;
        public AudioClip coinIncrease;
        public AudioClip fall;
        public AudioClip fireworks;
        public AudioClip flyBumblebee;
        public AudioClip flyButterfly;
        public AudioClip goalReached;
        public AudioClip hint;
        public AudioClip jump;
        public AudioClip land;
        public AudioClip levelCompleted;
        public AudioClip noAdsPurchased;
        public AudioClip outOfMoves;
        public AudioClip stop;
        public AudioClip takeOff;
        public AudioClip undo;
        public AudioClip walkSnail;
        public AudioClip walkLadybug;
        public AudioClip walkSpider;

        /// <summary>
        /// Every falling transition shares the fall clip, and both bounce outcomes share the bounce
        /// clip. FLY_TO_BOUNCE is grouped with FLY, so it plays the flying sound rather than the
        /// bounce sound.
        /// </summary>
        public void PlayLegAudio(Character character, Leg leg) {
            switch (leg.Type()) {
                case LegType.BOUNCE_TO_GROUND:
                case LegType.BOUNCE_TO_BOUNCE: Play(bounce); break;
                case LegType.JUMP:
                case LegType.JUMP_TO_BOUNCE: Play(jump); break;
                case LegType.GROUND_TO_FALL:
                case LegType.FLY_TO_FALL:
                case LegType.BOUNCE_TO_FALL:
                case LegType.JUMP_TO_FALL: Play(fall); break;
                case LegType.WALK: PlayWalk(character); break;
                case LegType.FLY: 
                case LegType.FLY_TO_BOUNCE: PlayFly(character); break;
                case LegType.STOP: Play(stop); break;
                case LegType.TAKE_OFF: Play(takeOff); break;
                case LegType.LAND: Play(land); break;
                case LegType.GOAL_REACHED: Play(goalReached); break;
            }
        }

        /// <summary>
        /// Only snail, ladybug and spider have walk clips, so any other character type walks
        /// silently.
        /// </summary>
        private void PlayWalk(Character character) {
            CharacterType type = character.type;
            if (type == CharacterType.SNAIL) {
                Play(walkSnail);
            } else if (type == CharacterType.LADYBUG) {
                Play(walkLadybug);
            } else if (type == CharacterType.SPIDER) {
                Play(walkSpider);
            }
        }

        /// <summary>
        /// Only bumblebee and butterfly have flight clips, so other types fly silently.
        /// </summary>
        private void PlayFly(Character character) {
            if (character.type == CharacterType.BUMBLEBEE) {
                Play(flyBumblebee);
            } else if (character.type == CharacterType.BUTTERFLY) {
                Play(flyButterfly);
            }
        }
        
    }

}
