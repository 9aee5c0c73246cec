/*
 * Gives static access to scene objects, parents and character prefabs held by one component on the
 * object tagged LanravexTags.EDIT. Each accessor repeats the tag search and the component lookup
 * on every call and returns one serialized field. If no object carries the tag,
 * FindGameObjectWithTag returns null and the chained GetComponent call throws. All of these fields
 * have to be filled in the scene for their accessors to return anything but null.
 */
using Lanravex.Assets.Texts.Components;
using Lanravex.Constants;
using Game.Assets;
using Game.Levels;
using Game.UI.Game;
using UnityEngine;

namespace Game.Debugging
{
    public class Edit : MonoBehaviour
    {
        public LevelStarter levelStarter;
        public LevelPopulator levelPopulator;

        public GameObject slotsParent;
        public GameObject wallsParent;
        public GameObject charactersParent;

        public MovesLeft movesLeft;
        public LocalizedTemplateText currentLevelText;

        public Theme theme;

        public GameObject snailPrefab;
        public GameObject spiderPrefab;
        public GameObject grasshopperPrefab;
        public GameObject ladybugPrefab;
        public GameObject bumblebeePrefab;
        public GameObject butterflyPrefab;

        /// <summary>
        /// Looks up the tagged object anew on each call rather than caching it, so results follow
        /// whichever tagged object is in the scene at that moment.
        /// </summary>
        static Edit Get() => GameObject.FindGameObjectWithTag(LanravexTags.EDIT).GetComponent<Edit>();

        public static LevelStarter LevelStarter() => Get().levelStarter;
        public static LevelPopulator LevelPopulator() => Get().levelPopulator;

        public static GameObject SlotsParent() => Get().slotsParent;

        public static GameObject WallsParent() => Get().wallsParent;

        public static GameObject CharactersParent() => Get().charactersParent;

        public static MovesLeft MovesLeft() => Get().movesLeft;

        public static LocalizedTemplateText CurrentLevelText() => Get().currentLevelText;

        public static Theme Theme() => Get().theme;

        public static GameObject SnailPrefab() => Get().snailPrefab;
        public static GameObject SpiderPrefab() => Get().spiderPrefab;
        public static GameObject GrasshopperPrefab() => Get().grasshopperPrefab;
        public static GameObject LadybugPrefab() => Get().ladybugPrefab;
        public static GameObject BumblebeePrefab() => Get().bumblebeePrefab;
        public static GameObject ButterflyPrefab() => Get().butterflyPrefab;
    }
}
