/*
 * Marks an object as a character of a given type, tracks its facing direction (north until set),
 * and fires the bounced-on trigger on the first Animator found on it or its children.
 */
using Lanravex.Data.Spatial;
using Game.Constants;
using Game.Levels;
using UnityEngine;

namespace Game.Characters {
    
    public class Character : MonoBehaviour {
        
        public CharacterType type;
        
        private Direction direction = Direction.NORTH;

        public Direction GetDirection() {
            return direction;
        }

        public void SetDirection(Direction direction) {
            this.direction = direction;
        }

        public void TriggerBouncedOn() {
            GetComponentInChildren<Animator>().SetTrigger(Triggers.BOUNCED_ON);
        }
        
    }

}
