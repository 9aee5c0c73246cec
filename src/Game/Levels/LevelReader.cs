/*
 * Loads level blueprints from JSON, either as a text asset from Resources under the Levels folder
 * by pack and level number, or from any file path. A Resources lookup that finds nothing returns
 * null, and reading its text then throws.
 */
using Lanravex.Levels.Core;
using System.IO;
using UnityEngine;

namespace Game.Levels
{
    public static class LevelReader
    {
        private const string LEVELS_DIRECTORY = "Levels/";
        
        public static Level ReadFromResources(LevelId levelId)
        {
            string levelPath = LEVELS_DIRECTORY + levelId.packNo + "/" + levelId.levelNo;
            var levelJson = Resources.Load<TextAsset>(levelPath);
            var levelBlueprint = JsonUtility.FromJson<LevelBlueprint>(levelJson.text);

            return new Level(levelId, levelBlueprint);
        }
        
        public static LevelBlueprint ReadFromFileSystem(string path)
        {
            string json = File.ReadAllText(path);
            return JsonUtility.FromJson<LevelBlueprint>(json);
        }
    }
}
