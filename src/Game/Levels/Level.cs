/*
 * Pairs a level's id with its blueprint; a plain container with no behavior of its own.
 */
using Lanravex.Levels.Core;

namespace Game.Levels
{
    public class Level
    {
        public LevelId id;
        public LevelBlueprint blueprint;

        public Level(LevelId id, LevelBlueprint blueprint)
        {
            this.id = id;
            this.blueprint = blueprint;
        }
    }
}
