/*
 * Builds the whole game in code and wires it as a scene would, then hands the public fields to the
 * host. Create makes every object under the inactive root, or under the inactive prefab holder,
 * and sets each component's fields. Set reaches private fields by reflection. Build then activates
 * the root so every Awake runs on fully wired objects. Helpers share state through fields: NewMenu
 * records menus in all, Btn with a cost relies on expenditure and fx through Coins, Earned reads
 * progress, and Flow reads coinParticles. So those fields must be assigned before any helper that
 * uses them, and all is copied into menus.all only after the last menu.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BindingFlags = System.Reflection.BindingFlags;
using Game.Assets;
using Game.Audio;
using Game.Cameras;
using Game.Characters;
using Game.Coins;
using Game.Debugging;
using Game.Experimental;
using Game.Guidance;
using Game.IAP;
using Game.Levels;
using Game.Moves;
using Game.Persistence;
using Game.Slots;
using Game.Tracking;
using Game.UI.AllLevelsCompleted;
using Game.UI.Common;
using Game.UI.Death;
using Game.UI.Game;
using Game.UI.HintTutorialCompleted;
using Game.UI.LanguageSelect;
using Game.UI.LevelCompleted;
using Game.UI.Main;
using Game.UI.OutOfMoves;
using Game.UI.Rate;
using Game.UI.Sale;
using Game.UI.Settings;
using Game.UI.Shop;
using Game.UI.SkipLevel;
using Game.UI.Welcome;
using Game.Undos;
using Lanravex.Ads.Interstitials;
using Lanravex.Ads.Rewarded;
using Lanravex.Animation;
using Lanravex.Assets.Core;
using Lanravex.Assets.Texts.Components;
using Lanravex.Audio;
using Lanravex.Constants;
using Lanravex.Data.Core;
using Lanravex.Data.Curves;
using Lanravex.Externals;
using Lanravex.IAP;
using Lanravex.Items;
using Lanravex.Levels.Core;
using Lanravex.Levels.Selector;
using Lanravex.Particles;
using Lanravex.UI.Core;
using Lanravex.UI.Positioning;
using Lanravex.UI.Scroll;
using Lanravex.UI.State;
using Lanravex.Utilities.Core;
using Lanravex.Utilities.Debugging;
using Lanravex.Utilities.Screenshots;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Game.Startup
{
    /// <summary>
    /// The start: creates the game's objects and wires them as the game's scene does. All is built
    /// under an inactive root (prefabs under their own inactive holder, never activated); activating
    /// the root then runs every Awake in hierarchy order, Progress first. Localized texts hold one
    /// string per language of Language.ALL, separated by '|'.
    /// </summary>
    public class GameScene
    {
        /// <summary>
        /// Labels shared by several menus. Like every localized text here, each holds one entry per
        /// language in Language.ALL order, joined by '|'.
        /// </summary>
        const string BACK = "Back|Tillbaka|Zurück|Retour|Volver|Voltar|Indietro|Назад|กลับ|Kembali|返回|戻る|뒤로";
        const string MENU = "Menu|Meny|Menü|Menu|Menú|Menu|Menu|Меню|เมนู|Menu|菜单|メニュー|메뉴";
        const string RESTART = "Restart|Börja om|Neustart|Rejouer|Reiniciar|Reiniciar|Ricomincia|Заново|เริ่มใหม่|Ulang|重来|やり直す|다시";
        const string UNDO = "Undo|Ångra|Zurück|Annuler|Deshacer|Desfazer|Annulla|Отмена|ย้อน|Batal|撤销|戻す|되돌리기";
        const string HINT = "Hint|Tips|Tipp|Indice|Pista|Dica|Aiuto|Подсказка|คำใบ้|Petunjuk|提示|ヒント|힌트";
        const string RATE = "Rate|Betygsätt|Bewerten|Noter|Valorar|Avaliar|Valuta|Оценить|ให้คะแนน|Nilai|评分|評価|평가";
        const string NO_THANKS = "No thanks|Nej tack|Nein danke|Non merci|No, gracias|Não, obrigado|No grazie|Нет, спасибо|ไม่ล่ะ|Tidak|不了|結構です|괜찮아요";
        const string SHOP = "Shop|Butik|Shop|Boutique|Tienda|Loja|Negozio|Магазин|ร้านค้า|Toko|商店|ショップ|상점";
        const string SETTINGS = "Settings|Inställningar|Einstellungen|Réglages|Ajustes|Opções|Impostazioni|Настройки|ตั้งค่า|Pengaturan|设置|設定|설정";
        const string LANGUAGE = "Language|Språk|Sprache|Langue|Idioma|Idioma|Lingua|Язык|ภาษา|Bahasa|语言|言語|언어";

        /// <summary>
        /// What the host reads: the scene root, the menus, the board and the counters.
        /// </summary>
        public GameObject root;
        /// <summary>
        /// Set before the first NewMenu, because each menu is parented under it and given it.
        /// </summary>
        public Menus menus;
        public Progress progress;
        public InputPlane inputPlane;
        public GameObject slotsParent;
        public MovesLeft movesLeft;
        public CoinInventory coinInventory;

        /// <summary>
        /// Parent of all templates: slot, wall, characters, pointers, effects and the level button.
        /// It stays inactive, so templates found inside it need includeInactive lookups.
        /// </summary>
        GameObject prefabs;
        /// <summary>
        /// Coins reads fx's clips, so fx is set before any paid button.
        /// </summary>
        GameFx fx;
        /// <summary>
        /// Coins copies this into every CoinAction, so it must exist before the first paid button
        /// and the level button prefab.
        /// </summary>
        Expenditure expenditure;
        /// <summary>
        /// Set before any Flow call, which gives it to each coin flow.
        /// </summary>
        GameObject coinParticles;
        /// <summary>
        /// Menus in creation order. Host prints them in this order once it is copied into
        /// menus.all.
        /// </summary>
        readonly List<Menu> all = new List<Menu>();

        public static GameScene Build()
        {
            // Create runs with the root inactive; Awake runs only when Build activates the root.
            var scene = new GameScene();
            scene.Create();
            scene.root.SetActive(true);
            return scene;
        }

        void Create()
        {
            root = new GameObject("Game");
            root.SetActive(false);
            prefabs = new GameObject("Prefabs");
            prefabs.SetActive(false);

            // Progress is the root's first child, so its Awake runs first and reads the progress
            // file before any reader.
            progress = Obj("Progress", root).AddComponent<Progress>();
            var videoHints = progress.gameObject.AddComponent<RegeneratingItem>();
            // Progress.Awake calls videoHints.NewStatus and Track, so the item has to be assigned
            // before the root is activated.
            progress.videoHints = videoHints;
            var currentLevel = Obj("CurrentLevel", root).AddComponent<CurrentLevel>();
            currentLevel.progress = progress;

            fx = Obj("Fx", root).AddComponent<GameFx>();
            fx.tag = LanravexTags.FX;
            // Each public AudioClip field of GameFx gets a blank clip named after the field. Later
            // reads such as fx.fireworks, fx.coinIncrease and fx.button return those clips.
            foreach (var field in typeof(GameFx).GetFields())
                if (field.FieldType == typeof(AudioClip)) field.SetValue(fx, new AudioClip { name = field.Name });
            var music = Obj("Music", root).AddComponent<Music>();
            // The music clip is blank, named "music".
            music.GetComponent<AudioSource>().clip = new AudioClip { name = "music" };
            var analytics = Obj("Analytics", root).AddComponent<GameAnalytics>();
            analytics.progress = progress;
            var external = Obj("External", root).AddComponent<External>();
            var rewardedVideo = Obj("RewardedVideo", root).AddComponent<RewardedVideo>();
            var purchases = Obj("Purchases", root).AddComponent<GamePurchases>();
            purchases.progress = progress;
            // Product id and coin amount for each purchase. The sale pack has its own id but the
            // same 600 coins as pack 3, and no_ads carries 0 coins.
            purchases.coinPack1 = Product("coins_100", 100);
            purchases.coinPack2 = Product("coins_250", 250);
            purchases.coinPack3 = Product("coins_600", 600);
            purchases.coinPack4 = Product("coins_1500", 1500);
            purchases.coinPack3Discount = Product("coins_600_sale", 600);
            purchases.noAds = Product("no_ads", 0);
            // Expenditure gets coinInventory and menus later, once those exist.
            expenditure = Obj("Expenditure", root).AddComponent<Expenditure>();
            expenditure.progress = progress;
            expenditure.fx = fx;

            // Prefabs: blank placeholders.
            var slot = Obj("Slot", prefabs, typeof(Slot));
            // Every slot template carries a Platform child with a mesh.
            Obj("Platform", slot, typeof(MeshFilter), typeof(MeshRenderer));
            var wall = Obj("Wall", prefabs, typeof(MeshRenderer));
            // A single LegConfiguration is shared by all six character prefabs.
            var legs = Legs();
            // This array goes to the populator as characterPrefabsPerTypeOrdinal, and Edit takes
            // entries 0 to 5 as snail through bumblebee, so the order ties each prefab to its
            // type. The grasshopper's distance is not used, because Insect reads distance only for
            // walkers and flyers.
            GameObject[] characters =
            {
                Insect(CharacterType.SNAIL, legs, 1), Insect(CharacterType.SPIDER, legs, 3),
                Insect(CharacterType.GRASSHOPPER, legs, 1), Insect(CharacterType.LADYBUG, legs, 2),
                Insect(CharacterType.BUTTERFLY, legs, 2), Insect(CharacterType.BUMBLEBEE, legs, 3)
            };
            // The two pointer templates differ only in the effect component on their child.
            var tutorialPointer = PointerPrefab("TutorialPointer", typeof(TrailRenderer));
            var hintPointer = PointerPrefab("HintPointer", typeof(ParticleSystem));
            // includeInactive is needed because the template sits under the inactive prefab
            // holder. Particle modules are handles that write through to their system, so setting
            // the rate on this copy changes the template.
            var emission = hintPointer.GetComponentInChildren<ParticleSystem>(true).emission;
            emission.rateOverDistance = 20;
            var selection = Obj("Selection", prefabs);
            // The selection shrinks from 1 to 0 once over 0.2 s and then destroys its object. The
            // animation is disabled on the template.
            Anim<ScaleAnimation>(selection, Keys(1, 0), .2f, 1, 0, AnimationEndAction.DESTROY_GAME_OBJECT).enabled = false;
            var fireworks = Effect("Fireworks");
            // Fireworks also sound, playing fx.fireworks through their own AudioSource.
            fireworks.AddComponent<AudioSource>().clip = fx.fireworks;
            fireworks.AddComponent<PlaySound>();
            coinParticles = Effect("CoinParticles");
            var attentionArrow = Obj("AttentionArrow", prefabs, typeof(Image));
            // The arrow's glyph is a plain text without '|', so it is not localized.
            Txt(attentionArrow, "Glyph", "↓");
            attentionArrow.AddComponent<RemoveAnimation>().duration = .3f;
            Pulse(attentionArrow);
            // The level button template gets an empty plain label and no click listener.
            var levelButton = Btn(prefabs, "Level", "", null).gameObject;
            // A CoinAction costing 30 sits on the template; Btn added no listener that triggers
            // it.
            Coins(levelButton, 30);
            var edge = Obj("Edge", levelButton).AddComponent<Image>();
            // The edge starts disabled. Host reports a level as current only when it is enabled
            // and has the current-edge colour.
            edge.enabled = false;
            levelButton.AddComponent<LevelButton>().decoration = edge;

            // Both themes share the slot and wall templates; they differ in name, button colour,
            // particles and background material.
            var meadow = NewTheme("Meadow", slot, wall, new Color(.5f, .8f, .3f));
            var forest = NewTheme("Forest", slot, wall, new Color(.2f, .5f, .3f));

            // The level, its camera, background and theme.
            var level = Obj("Level", root);
            // All level components share one object, and the slots, walls and characters parents
            // are its children.
            var starter = level.AddComponent<LevelStarter>();
            var intro = level.AddComponent<LevelIntroAnimation>();
            var pointers = level.AddComponent<Pointers>();
            var movement = level.AddComponent<LevelMovement>();
            var input = level.AddComponent<InputManager>();
            var populator = level.AddComponent<LevelPopulator>();
            var undo = level.AddComponent<UndoManager>();
            slotsParent = Obj("Slots", level);
            var wallsParent = Obj("Walls", level);
            var charactersParent = Obj("Characters", level);

            inputPlane = Obj("InputPlane", root).AddComponent<InputPlane>();
            // Host's Swipe feeds pointer events to this plane, which passes them to the input
            // manager.
            inputPlane.inputManager = input;
            var rig = Obj("CameraRig", root);
            // The rig is pitched 50 degrees down and turned 45 degrees.
            rig.transform.rotation = Quaternion.Euler(50, 45, 0);
            var cameraPositioner = rig.AddComponent<CameraPositioner>();
            var camera = Obj("Camera", rig).AddComponent<Camera>();
            camera.tag = "MainCamera";
            cameraPositioner.theCamera = camera;
            cameraPositioner.levelWidthSpan = new Span(3, 8);
            cameraPositioner.cameraZSpan = new Span(8, 14);
            cameraPositioner.standardAspect = 9 / 16f;
            cameraPositioner.tallExtremeAspect = .45f;
            cameraPositioner.tallExtremeZMultiplier = 1.25f;
            cameraPositioner.wideExtremeAspect = .75f;
            cameraPositioner.wideExtremeZMultiplier = .85f;
            var backgroundObject = Obj("Background", camera.gameObject, typeof(MeshRenderer));
            // Only UVs are set. The four corners cover the first third in u and v, one cell of the
            // 3 by 3 grid given by uCount and vCount.
            backgroundObject.AddComponent<MeshFilter>().mesh = new Mesh
            {
                uv = new[] { new Vector2(0, 0), new Vector2(1 / 3f, 0), new Vector2(0, 1 / 3f), new Vector2(1 / 3f, 1 / 3f) }
            };
            var background = backgroundObject.AddComponent<LevelSpecificBackground>();
            background.uCount = 3;
            background.vCount = 3;
            var themeSelector = Obj("ThemeSelector", root).AddComponent<ThemeSelector>();
            themeSelector.defaultTheme = forest;
            // Only pack 1 has ranges, at levels 3 and 6; forest is also the default theme.
            themeSelector.packThemeConfigurations = new[]
            {
                new PackThemeConfiguration
                {
                    packNo = 1,
                    ranges = new[] { new ThemeRange { levelNo = 3, theme = meadow }, new ThemeRange { levelNo = 6, theme = forest } }
                }
            };
            // An empty parent, given to the starter for environment particles.
            var environment = Obj("Environment", root);

            var debug = Obj("DebugOptions", root);
            debug.tag = LanravexTags.DEBUG_OPTIONS;
            var debugOptions = debug.AddComponent<GameDebugOptions>();
            // GameDebugOptions' fields are private, so Set fills them by name. 6 matches the
            // default single-pack level count in Progress.
            Set(debugOptions, "progress", progress);
            Set(debugOptions, "levelCount", 6);
            debug.AddComponent<LanguageToggle>();
            // A time scale of 1 leaves game speed unchanged.
            debug.AddComponent<TimeScale>().timeScale = 1;
            var screenshots = debug.AddComponent<ScreenshotCapture>();
            screenshots.enable = true;
            // Screenshots go to the same persistent data directory as the progress file, with a
            // trailing separator.
            screenshots.path = Application.persistentDataPath + Path.DirectorySeparatorChar;

            // The UI: coin counter and menus.
            var canvas = Obj("Canvas", root, typeof(RectTransform));
            ((RectTransform) canvas.transform).sizeDelta = new Vector2(1080, 1920);
            // The coin counter sits at the top of the 1080 by 1920 canvas, 880 units above its
            // centre.
            var coins = Obj("Coins", canvas, typeof(RectTransform));
            ((RectTransform) coins.transform).anchoredPosition = new Vector2(0, 880);
            coinInventory = coins.AddComponent<CoinInventory>();
            coinInventory.progress = progress;
            coinInventory.fx = fx;
            coinInventory.amountText = Txt(coins, "Amount", "0");
            // Coin counting eases in over 0.3 s and counts over 0.6 s, then eases out over 0.3 s
            // after a 1 s delay.
            coinInventory.inCurve = Timing(.3f);
            coinInventory.countCurve = Timing(.6f);
            coinInventory.outCurve = Timing(.3f, 1);
            // Both ends of the span are 1100.
            coinInventory.ySpan = new Span(1100, 1100);
            expenditure.coinInventory = coinInventory;
            // From here on, NewMenu can parent menus under this object.
            menus = Obj("Menus", canvas, typeof(RectTransform)).AddComponent<Menus>();
            expenditure.menus = menus;
            // One 50-coin asset is shared by the rate menu, the main menu and the social badge
            // text.
            var reward = Int(50);

            // The welcome menu becomes the initial menu once all menus exist.
            var welcome = NewMenu<WelcomeMenu>("Welcome",
                "Welcome!|Välkommen!|Willkommen!|Bienvenue !|¡Bienvenido!|Bem-vindo!|Benvenuto!|Привет!|ยินดีต้อนรับ!|Selamat datang!|欢迎!|ようこそ!|환영합니다!");
            welcome.levelStarter = starter;
            Btn(welcome.gameObject, "Play", "Play|Spela|Spielen|Jouer|Jugar|Jogar|Gioca|Играть|เล่น|Main|开始|プレイ|플레이", welcome.PlayClicked);

            // A null title adds no Title text.
            var game = NewMenu<GameMenu>("Game", null);
            var g = game.gameObject;
            // The text contains '|', so Txt added a LocalizedTemplateText; GetComponent finds it,
            // and {0} takes the level number.
            game.currentLevelText = Txt(g, "Level",
                "Level {0}|Nivå {0}|Level {0}|Niveau {0}|Nivel {0}|Nível {0}|Livello {0}|Уровень {0}|ด่าน {0}|Level {0}|第{0}关|レベル{0}|레벨 {0}")
                .GetComponent<LocalizedTemplateText>();
            // Host's Print reads this counter directly and leaves its text out of the game menu's
            // texts.
            movesLeft = Txt(g, "MovesLeft", "0").gameObject.AddComponent<MovesLeft>();
            // Over 0.4 s the counter tilts to 0.25 and back, and dips in scale to 0.5 and back.
            movesLeft.rotationCurve = Keys(0, .25f, 0);
            movesLeft.scaleCurve = Keys(1, .5f, 1);
            movesLeft.duration = .4f;
            Btn(g, "Menu", MENU, game.MainMenuClicked);
            // Restart and undo are wrapped as DisableableButtons for the game menu.
            game.restartButton = Btn(g, "Restart", RESTART, game.RestartClicked).gameObject.AddComponent<DisableableButton>();
            game.undoButton = Btn(g, "Undo", UNDO, game.UndoClicked).gameObject.AddComponent<DisableableButton>();
            var hintPanel = Obj("HintPanel", g, typeof(RectTransform)).AddComponent<HintPanel>();
            // Pop buttons start hidden and scale in when shown.
            hintPanel.hintButton = Pop(hintPanel.gameObject, "Hint", HINT, game.HintClicked);
            var choices = Obj("HintChoices", hintPanel.gameObject, typeof(RectTransform)).AddComponent<HintChoices>();
            // The coin hint costs 20, so its press goes through a CoinAction before
            // CoinHintTriggered runs.
            choices.coinButton = Pop(choices.gameObject, "CoinHint", HINT, game.CoinHintTriggered, 20);
            choices.videoButton = Pop(choices.gameObject, "VideoHint", HINT, game.VideoHintClicked);
            var video = choices.videoButton.gameObject;
            // VideoOrFreeHintSprite keeps its fields private, so they are filled through Set.
            var videoOrFree = video.AddComponent<VideoOrFreeHintSprite>();
            Set(videoOrFree, "progress", progress);
            Set(videoOrFree, "videoIcon", Txt(video, "Video", "Video|Video|Video|Vidéo|Vídeo|Vídeo|Video|Видео|วิดีโอ|Video|视频|動画|동영상").gameObject);
            Set(videoOrFree, "freeIcon", Txt(video, "Free", "Free|Gratis|Gratis|Gratuit|Gratis|Grátis|Gratis|Даром|ฟรี|Gratis|免费|無料|무료").gameObject);
            // The counter and the regeneration timer both follow the same videoHints item that
            // Progress tracks.
            Txt(video, "Count", "").gameObject.AddComponent<Counter>().item = videoHints;
            choices.videoHintTimer = Txt(video, "Timer", "").gameObject.AddComponent<RegenerationTimer>();
            choices.videoHintTimer.item = videoHints;
            choices.rewardedVideo = rewardedVideo;
            choices.progress = progress;
            // The tutorial is tied to level 2 of pack 1. While it is in the foreground, Host
            // refuses swipes.
            var tutorial = Obj("HintTutorial", g, typeof(RectTransform)).AddComponent<HintTutorial>();
            tutorial.tutorialLevelId = new LevelId(1, 2);
            tutorial.menus = menus;
            tutorial.veil = Obj("Veil", tutorial.gameObject, typeof(Image));
            var fade = tutorial.veil.AddComponent<FadeAnimation>();
            // The veil fades once over 0.3 s to black at 60% opacity.
            fade.color = new Color(0, 0, 0, .6f);
            fade.curve = Keys(0, 1);
            fade.duration = .3f;
            fade.loops = 1;
            tutorial.arrow = Obj("Arrow", tutorial.gameObject, typeof(Image));
            Txt(tutorial.arrow, "Glyph", "↓");
            Pulse(tutorial.arrow);
            // Two pages, each a group holding one localized text.
            tutorial.textsPerPage = new[]
            {
                Page(tutorial, "Stuck? Tap Hint!|Fast? Tryck Tips!|Fest? Tipp!|Bloqué ? Indice !|¿Atascado? ¡Pista!|Travou? Dica!|Bloccato? Aiuto!|Застрял? Подсказка!|ติด? กดคำใบ้!|Buntu? Petunjuk!|卡住了?点提示!|詰まった?ヒント!|막혔나요? 힌트!"),
                Page(tutorial, "One more hint!|Ett tips till!|Noch ein Tipp!|Encore un indice !|¡Otra pista!|Mais uma dica!|Un altro aiuto!|Ещё подсказка!|อีกคำใบ้!|Satu lagi!|再来一个提示!|もう一度ヒント!|힌트 한 번 더!")
            };
            hintPanel.hintChoices = choices;
            hintPanel.attentionArrowPrefab = attentionArrow;
            hintPanel.currentLevel = currentLevel;
            hintPanel.hintTutorial = tutorial;
            // Both numbers are passed to HintPanel as they are.
            hintPanel.restartsBeforeFirstAttentionArrow = 2;
            hintPanel.attentionArrowFrequency = 2;
            // The game menu gets the level, input, undo, pointers and counters it drives.
            game.currentLevel = currentLevel;
            game.levelStarter = starter;
            game.inputManager = input;
            game.undoManager = undo;
            game.pointers = pointers;
            game.movesLeft = movesLeft;
            game.hintPanel = hintPanel;
            game.hintTutorial = tutorial;
            game.fx = fx;
            game.rewardedVideo = rewardedVideo;
            game.progress = progress;
            game.analytics = analytics;

            var death = NewMenu<DeathMenu>("Death",
                "You fell!|Du föll!|Abgestürzt!|Tombé !|¡Te caíste!|Você caiu!|Sei caduto!|Ты упал!|ตกแล้ว!|Jatuh!|掉下去了!|落ちた!|떨어졌어요!");
            death.levelStarter = starter;
            death.undoManager = undo;
            // Undo and Restart here reuse the shared labels, so Tap matches whichever such button
            // is visible.
            Btn(death.gameObject, "Undo", UNDO, death.UndoClicked);
            Btn(death.gameObject, "Restart", RESTART, death.RestartClicked);

            var outOfMoves = NewMenu<OutOfMovesMenu>("OutOfMoves",
                "Out of moves|Slut på drag|Keine Züge mehr|Plus de coups|Sin movimientos|Sem jogadas|Mosse finite|Ходы кончились|หมดตาเดิน|Langkah habis|步数用完了|手数切れ|이동 끝");
            outOfMoves.currentLevel = currentLevel;
            outOfMoves.levelStarter = starter;
            outOfMoves.undoManager = undo;
            outOfMoves.analytics = analytics;
            Btn(outOfMoves.gameObject, "Undo", UNDO, outOfMoves.UndoClicked);
            Btn(outOfMoves.gameObject, "Restart", RESTART, outOfMoves.RestartClicked);
            // The extra move costs 10 coins and runs ExtraMoveTriggered only through the
            // CoinAction.
            Btn(outOfMoves.gameObject, "ExtraMove", "+1 move|+1 drag|+1 Zug|+1 coup|+1 jugada|+1 jogada|+1 mossa|+1 ход|+1 ตา|+1 langkah|+1步|+1手|+1 이동",
                outOfMoves.ExtraMoveTriggered, 10);

            var completed = NewMenu<LevelCompletedMenu>("LevelCompleted", null);
            var compliment = Txt(completed.gameObject, "Compliment", "").gameObject.AddComponent<SeriesText>();
            // Each entry splits into one compliment per language.
            compliment.series = new[]
            {
                Entry("Well done!|Bra gjort!|Gut gemacht!|Bien joué !|¡Bien hecho!|Muito bem!|Ben fatto!|Молодец!|เก่งมาก!|Bagus!|干得好!|よくできました!|잘했어요!"),
                Entry("Great!|Toppen!|Super!|Génial !|¡Genial!|Ótimo!|Grande!|Отлично!|ยอดเยี่ยม!|Hebat!|太棒了!|すごい!|훌륭해요!"),
                Entry("Awesome!|Fantastiskt!|Klasse!|Formidable !|¡Increíble!|Incrível!|Fantastico!|Супер!|สุดยอด!|Luar biasa!|厉害!|最高!|멋져요!")
            };
            completed.levelCompletedCompliment = compliment;
            // The earned row shows the first-completion amount.
            completed.earnedCoins = Earned(completed.gameObject);
            completed.coinFlow = Flow(completed.gameObject);
            completed.currentLevel = currentLevel;
            completed.levelStarter = starter;
            completed.progress = progress;
            completed.coinInventory = coinInventory;
            Btn(completed.gameObject, "Next", "Next|Nästa|Weiter|Suivant|Siguiente|Próximo|Avanti|Далее|ถัดไป|Lanjut|下一关|次へ|다음",
                completed.NextLevelClicked);

            var allCompleted = NewMenu<AllLevelsCompletedMenu>("AllLevelsCompleted",
                "All levels done!|Alla nivåer klara!|Alles geschafft!|Tout est fini !|¡Todo superado!|Tudo concluído!|Tutto finito!|Всё пройдено!|ผ่านครบแล้ว!|Semua selesai!|全部通关!|全クリア!|모두 완료!");
            allCompleted.earnedCoins = Earned(allCompleted.gameObject);
            allCompleted.coinFlow = Flow(allCompleted.gameObject);
            // The Menu button sits at y = -300, with a delta of (0, -100) tied to whether the
            // earned-coins row is active.
            var dependent = Btn(allCompleted.gameObject, "Menu", MENU, allCompleted.MenuClicked).gameObject.AddComponent<DependentPosition>();
            dependent.applyToY = true;
            dependent.originalPosition = new Vector2(0, -300);
            dependent.conditions = new[] { new PositionCondition { gameObject = allCompleted.earnedCoins, activeDelta = new Vector2(0, -100) } };
            allCompleted.dependents = new[] { dependent };
            allCompleted.levelStarter = starter;
            allCompleted.progress = progress;
            allCompleted.coinInventory = coinInventory;
            allCompleted.fx = fx;

            var skip = NewMenu<SkipLevelMenu>("SkipLevel",
                "Skip this level?|Hoppa över nivån?|Level überspringen?|Passer ce niveau ?|¿Saltar nivel?|Pular nível?|Saltare il livello?|Пропустить уровень?|ข้ามด่าน?|Lewati level?|跳过本关?|スキップする?|건너뛸까요?");
            skip.currentLevel = currentLevel;
            skip.levelStarter = starter;
            skip.progress = progress;
            // The skip menu's restart threshold is 3.
            skip.restartsBeforeDisplaying = 3;
            skip.analytics = analytics;
            Btn(skip.gameObject, "Restart", RESTART, skip.RestartClicked);
            // Skipping costs 30 coins and runs SkipTriggered only through the CoinAction.
            Btn(skip.gameObject, "Skip", "Skip|Hoppa över|Überspringen|Passer|Saltar|Pular|Salta|Пропустить|ข้าม|Lewati|跳过|スキップ|건너뛰기", skip.SkipTriggered, 30);

            var rate = NewMenu<RateMenu>("Rate",
                "Enjoying the game?|Gillar du spelet?|Gefällt dir das Spiel?|Le jeu vous plaît ?|¿Te gusta el juego?|Curtindo o jogo?|Ti piace il gioco?|Нравится игра?|ชอบเกมนี้ไหม?|Suka game ini?|喜欢这个游戏吗?|楽しんでる?|재미있나요?");
            rate.external = external;
            // The rate menu is listed for level 3 of pack 1.
            rate.showAfterLevels = new[] { new LevelId(1, 3) };
            rate.analytics = analytics;
            rate.currentLevel = currentLevel;
            rate.levelStarter = starter;
            rate.progress = progress;
            // Rating is rewarded with the shared 50-coin amount.
            rate.rewardAmount = reward;
            rate.coinInventory = coinInventory;
            Btn(rate.gameObject, "Rate", RATE, rate.RateClicked);
            Btn(rate.gameObject, "NoThanks", NO_THANKS, rate.DeclineClicked);

            var sale = NewMenu<SaleMenu>("Sale", null);
            sale.levelsCompletedText = Txt(sale.gameObject, "Offer",
                "{0} levels done! Sale!|{0} nivåer klara! Rea!|{0} Level geschafft! Angebot!|{0} niveaux finis ! Promo !|¡{0} niveles! ¡Oferta!|{0} níveis! Promoção!|{0} livelli! Offerta!|{0} уровней! Скидка!|ผ่าน {0} ด่าน! ลดราคา!|{0} level! Diskon!|已过{0}关!特价!|{0}レベル達成!セール!|{0}레벨 완료! 세일!")
                .GetComponent<LocalizedTemplateText>();
            sale.currentLevel = currentLevel;
            sale.levelStarter = starter;
            sale.coinInventory = coinInventory;
            sale.purchases = purchases;
            // The sale sells the discounted 600-coin product, listed for level 5 of pack 1.
            sale.purchase = purchases.coinPack3Discount;
            sale.progress = progress;
            sale.showAfterLevels = new[] { new LevelId(1, 5) };
            Btn(sale.gameObject, "Buy", "Buy|Köp|Kaufen|Acheter|Comprar|Comprar|Compra|Купить|ซื้อ|Beli|购买|購入|구매", sale.PurchaseClicked);
            Btn(sale.gameObject, "NoThanks", NO_THANKS, sale.DeclineClicked);

            var shop = NewMenu<ShopMenu>("Shop", SHOP);
            var packs = new[] { purchases.coinPack1, purchases.coinPack2, purchases.coinPack3, purchases.coinPack4 };
            // Shop buttons are named Coins1 to Coins4, labelled with plain "+amount" texts.
            for (var i = 0; i < packs.Length; i++)
            {
                // The lambda captures this per-iteration local. Capturing i instead would see its
                // final value, 4, in every button and index past the array.
                var pack = packs[i];
                Btn(shop.gameObject, "Coins" + (i + 1), "+" + pack.amount, () => shop.PurchaseCoinsClicked(pack));
            }
            shop.noAdsButton = Btn(shop.gameObject, "NoAds",
                "Remove ads|Ta bort reklam|Werbung entfernen|Sans pub|Quitar anuncios|Remover anúncios|Rimuovi pubblicità|Убрать рекламу|ลบโฆษณา|Hapus iklan|去除广告|広告削除|광고 제거",
                shop.PurchaseNoAdsClicked).gameObject;
            Txt(shop.gameObject, "AdsRemoved",
                "Ads removed|Reklamfritt|Werbefrei|Sans pub|Sin anuncios|Sem anúncios|Senza pubblicità|Без рекламы|ไม่มีโฆษณา|Tanpa iklan|已去广告|広告なし|광고 없음")
                .gameObject.AddComponent<NoAdsIndicator>().progress = progress;
            Btn(shop.gameObject, "Back", BACK, shop.ReturnClicked);
            shop.progress = progress;
            shop.purchases = purchases;
            shop.noAdsPurchase = purchases.noAds;
            shop.coinInventory = coinInventory;
            shop.fx = fx;

            var settings = NewMenu<SettingsMenu>("Settings", SETTINGS);
            var s = settings.gameObject;
            // Host prints these two buttons as on or off by comparing their colour with white.
            settings.enabledIndicators = new[]
            {
                Indicator(Btn(s, "Sound", "Sound|Ljud|Ton|Son|Sonido|Som|Suoni|Звук|เสียง|Suara|音效|効果音|효과음", settings.ToggleFxClicked), fx),
                Indicator(Btn(s, "Music", "Music|Musik|Musik|Musique|Música|Música|Musica|Музыка|เพลง|Musik|音乐|音楽|음악", settings.ToggleMusicClicked), music)
            };
            Btn(s, "Language", LANGUAGE, settings.LanguageClicked);
            Btn(s, "Website", "Website|Webbplats|Webseite|Site web|Sitio web|Site|Sito web|Сайт|เว็บไซต์|Situs|网站|サイト|웹사이트", settings.WebsiteClicked);
            Btn(s, "Privacy", "Privacy|Integritet|Datenschutz|Confidentialité|Privacidad|Privacidade|Privacy|Приватность|ความเป็นส่วนตัว|Privasi|隐私|プライバシー|개인정보", settings.PrivacyPolicyClicked);
            Btn(s, "Restore", "Restore purchases|Återställ köp|Käufe wiederherstellen|Restaurer les achats|Restaurar compras|Restaurar compras|Ripristina acquisti|Восстановить покупки|กู้คืนการซื้อ|Pulihkan pembelian|恢复购买|購入を復元|구매 복원", settings.RestorePurchasesClicked);
            Btn(s, "Back", BACK, settings.ReturnClicked);
            settings.fx = fx;
            settings.music = music;
            settings.external = external;
            settings.purchases = purchases;

            var languageMenu = NewMenu<LanguageMenu>("Language", LANGUAGE);
            // Display names must follow Language.ALL's order. The loop runs to
            // Language.ALL.Length, so this array needs at least that many entries.
            string[] names = { "English", "Svenska", "Deutsch", "Français", "Español", "Português", "Italiano", "Русский", "ไทย", "Indonesia", "中文", "日本語", "한국어" };
            for (var i = 0; i < Language.ALL.Length; i++)
            {
                // Each language button is named by its ISO code, with a plain label, and gets its
                // listener below.
                var button = Btn(languageMenu.gameObject, Language.ALL[i].isoCode, names[i], null);
                var languageButton = button.gameObject.AddComponent<LanguageButton>();
                languageButton.language = Language.ALL[i].enumValue;
                languageButton.defaultColor = Color.white;
                languageButton.selectedColor = new Color(.4f, .8f, .4f);
                // languageButton is declared inside the loop, so each click passes its own button.
                button.onClick.AddListener(() => languageMenu.LanguageSelected(languageButton));
            }
            Btn(languageMenu.gameObject, "Back", BACK, languageMenu.ReturnClicked);

            var main = NewMenu<MainMenu>("Main", "Levels|Nivåer|Level|Niveaux|Niveles|Níveis|Livelli|Уровни|ด่าน|Level|关卡|レベル|레벨");
            var m = main.gameObject;
            var selector = Obj("LevelSelector", m, typeof(RectTransform));
            ((RectTransform) selector.transform).sizeDelta = new Vector2(10000, 200);
            var scroll = selector.AddComponent<DynamicScroll>();
            var instantiator = selector.AddComponent<LevelButtonInstantiator>();
            var customizer = selector.AddComponent<GameLevelButtonCustomizer>();
            Set(scroll, "scrollRect", selector.GetComponent<ScrollRect>());
            // Content is the selector's first child, so GetChild(0) below finds it as the
            // instantiator's parent.
            Set(scroll, "content", Obj("Content", selector, typeof(RectTransform)).transform);
            Set(scroll, "spacing", 120f);
            Set(scroll, "margin", 60f);
            Set(scroll, "instantiator", instantiator);
            Set(scroll, "movementThreshold", 10f);
            instantiator.parent = selector.transform.GetChild(0).gameObject;
            instantiator.levelButtonPrefab = levelButton;
            instantiator.progress = progress;
            instantiator.customizer = customizer;
            // Level buttons report their clicks to the main menu.
            instantiator.callback = main;
            customizer.themeSelector = themeSelector;
            customizer.expenditure = expenditure;
            // Colours the customizer applies to level buttons. Host compares currentEdgeColor with
            // each button's edge to mark the current level.
            customizer.completedBackgroundColorMultiplier = new Color(.8f, .8f, .8f);
            customizer.unlockedBackgroundColor = Color.white;
            customizer.unlockedEdgeColorMultiplier = Color.white;
            customizer.lockedBackgroundColor = Color.grey;
            customizer.lockedTextColor = new Color(.3f, .3f, .3f);
            customizer.textColor = Color.white;
            customizer.unlockableBackgroundColor = new Color(1, .85f, .3f);
            customizer.currentEdgeColor = new Color(1, .6f, 0);
            customizer.pressedBackgroundColor = Color.black;
            customizer.pressedBackgroundColorIntensity = .2f;
            Btn(m, "Resume", "Resume|Fortsätt|Weiter|Reprendre|Continuar|Continuar|Riprendi|Продолжить|เล่นต่อ|Lanjut|继续|再開|계속", main.ResumeClicked);
            Btn(m, "Rate", RATE, main.RateClicked);
            Btn(m, "Social", "Follow us|Följ oss|Folge uns|Suivez-nous|Síguenos|Siga-nos|Seguici|Мы в сети|ติดตามเรา|Ikuti kami|关注我们|フォロー|팔로우", main.SocialMediaClicked);
            var social = Obj("SocialMedia", m, typeof(RectTransform)).AddComponent<SocialMediaMenu>();
            var facebook = Pop(social.gameObject, "Facebook", "Facebook", main.FacebookClicked);
            // The badge shows "+50" from the shared reward and carries a component that takes
            // progress.
            Txt(facebook.gameObject, "Badge", "+" + reward.value).gameObject.AddComponent<DestroyIfFacebookPageVisited>().progress = progress;
            // Three social buttons, each a hidden Pop button.
            social.buttons = new[]
            {
                facebook, Pop(social.gameObject, "Twitter", "Twitter", main.TwitterClicked),
                Pop(social.gameObject, "Instagram", "Instagram", main.InstagramClicked)
            };
            Btn(m, "Shop", SHOP, main.ShopClicked);
            Btn(m, "Settings", SETTINGS, main.SettingsClicked);
            main.progress = progress;
            main.levelStarter = starter;
            main.currentLevel = currentLevel;
            main.fx = fx;
            main.external = external;
            main.analytics = analytics;
            main.coinInventory = coinInventory;
            main.levelSelector = scroll;
            main.rewardAmount = reward;
            main.levelButtonInstantiator = instantiator;
            main.socialMediaMenu = social;

            var tutorialCompleted = NewMenu<HintTutorialCompletedMenu>("HintTutorialCompleted",
                "Now you know hints!|Nu kan du tips!|Jetzt kennst du Tipps!|Vous savez utiliser les indices !|¡Ya sabes usar pistas!|Agora você sabe usar dicas!|Ora sai usare gli aiuti!|Теперь ты знаешь подсказки!|รู้จักคำใบ้แล้ว!|Kamu paham petunjuk!|学会用提示了!|ヒントを覚えた!|힌트를 배웠어요!");
            Btn(tutorialCompleted.gameObject, "OK", "OK|OK|OK|OK|OK|OK|OK|ОК|ตกลง|OK|好的|OK|확인", tutorialCompleted.OkClicked);

            // The ad menu is the last menu and has no title.
            NewMenu<AdMenu>("Ad", null).progress = progress;
            // A snapshot of all menus. A menu created after this line would not appear in
            // menus.all or in Host's output.
            menus.all = all.ToArray();
            menus.initialMenu = welcome;

            // Level components, wired to the UI above.
            starter.currentLevel = currentLevel;
            // The starter gets the background, camera, theme, menus and progress it needs to open
            // levels.
            starter.levelSpecificBackground = background;
            starter.cameraPositioner = cameraPositioner;
            starter.themeSelector = themeSelector;
            starter.environmentParticlesParent = environment;
            starter.menus = menus;
            starter.gameMenu = game;
            starter.progress = progress;
            starter.analytics = analytics;
            // Tiles appear with up to 0.5 s of staggered delay plus 0 to 0.1 s random. They
            // overshoot to 1.15 and settle at 1 over 0.3 s.
            intro.delayMax = .5f;
            intro.delayRandomness = new Span(0, .1f);
            intro.scaleCurve = Keys(0, 1.15f, 1);
            intro.scaleDuration = .3f;
            pointers.tutorialPointerPrefab = tutorialPointer;
            pointers.hintPointerPrefab = hintPointer;
            pointers.gameMenu = game;
            pointers.debugOptions = debugOptions;
            movement.currentLevel = currentLevel;
            // Character turns take 0.15 s, and a goal-reached animation takes 0.5 s.
            movement.characterRotationDuration = .15f;
            movement.goalReachedAnimationDuration = .5f;
            movement.goalReachedTileRotationCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
            movement.goalReachedCharacterScaleCurve = Keys(1, 0);
            // Goal, bounce and undo each get their own self-destroying particle template; level
            // completion reuses the fireworks.
            movement.goalReachedParticleEffect = Effect("GoalReachedParticles");
            movement.levelCompletedParticleEffect = fireworks;
            movement.bounceParticleEffect = Effect("BounceParticles");
            movement.theCamera = camera.gameObject;
            movement.charactersParent = charactersParent;
            movement.slotsParent = slotsParent;
            movement.menus = menus;
            movement.progress = progress;
            movement.analytics = analytics;
            movement.fx = fx;
            input.selectionPrefab = selection;
            input.gameMenu = game;
            input.fx = fx;
            // Distance thresholds are handed to the input manager as they are.
            input.downDistanceThreshold = .5f;
            input.moveDistanceThreshold = .5f;
            input.upDistanceThreshold = .3f;
            populator.level = level;
            populator.slotsParent = slotsParent;
            populator.wallsParent = wallsParent;
            populator.charactersParent = charactersParent;
            // The populator picks character templates from the ordered array built above.
            populator.characterPrefabsPerTypeOrdinal = characters;
            undo.movesLeft = movesLeft;
            undo.pointers = pointers;
            undo.gameMenu = game;
            undo.particleEffect = Effect("UndoParticles");
            undo.fx = fx;
            // These menu fields are set only now, because the menus did not exist when
            // debugOptions was created.
            Set(debugOptions, "skipLevelMenu", skip);
            Set(debugOptions, "rateMenu", rate);
            Set(debugOptions, "saleMenu", sale);

            // The editor shares the level's parents, populator, counter and level text, and opens
            // levels in the meadow theme.
            var edit = Obj("Edit", root).AddComponent<Edit>();
            edit.tag = LanravexTags.EDIT;
            edit.levelStarter = starter;
            edit.levelPopulator = populator;
            edit.slotsParent = slotsParent;
            edit.wallsParent = wallsParent;
            edit.charactersParent = charactersParent;
            edit.movesLeft = movesLeft;
            edit.currentLevelText = game.currentLevelText;
            edit.theme = meadow;
            // Indexes follow the array order: snail, spider, grasshopper, ladybug, butterfly,
            // bumblebee.
            edit.snailPrefab = characters[0];
            edit.spiderPrefab = characters[1];
            edit.grasshopperPrefab = characters[2];
            edit.ladybugPrefab = characters[3];
            edit.butterflyPrefab = characters[4];
            edit.bumblebeePrefab = characters[5];
        }

        GameObject Obj(string name, GameObject parent, params Type[] components)
        {
            var gameObject = new GameObject(name);
            // false keeps the new object's default local transform relative to the parent instead
            // of its world placement.
            gameObject.transform.SetParent(parent.transform, false);
            foreach (var type in components) gameObject.AddComponent(type);
            return gameObject;
        }

        static void Set(object target, string field, object value)
        {
            // Only instance non-public fields on the target's runtime type are found. A name that
            // matches none makes GetField return null and SetValue throw.
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        }

        /// <summary>
        /// A curve through the values at evenly spaced times from 0 to 1; no values give an empty curve.
        /// </summary>
        static AnimationCurve Keys(params float[] values)
        {
            // Key i sits at time i / (n - 1). Keys(0, 1, 0) puts keys at 0, 0.5 and 1; with no
            // values the loop never runs and the curve is empty.
            var keys = new Keyframe[values.Length];
            for (var i = 0; i < keys.Length; i++) keys[i] = new Keyframe(i / (keys.Length - 1f), values[i]);
            return new AnimationCurve(keys);
        }

        /// <summary>
        /// Every timing eases out with a sine curve after the optional delay.
        /// </summary>
        static ProgressCurve Timing(float duration, float delay = 0) =>
            new ProgressCurve { delay = delay, duration = duration, curve = Curve.SINE_OUT };

        static IntegerAsset Int(int value)
        {
            // The number is wrapped in an asset because components take their numbers that way.
            var asset = ScriptableObject.CreateInstance<IntegerAsset>();
            asset.value = value;
            return asset;
        }

        static Purchase Product(string productId, int amount)
        {
            var purchase = ScriptableObject.CreateInstance<Purchase>();
            // The asset name and the product id are the same string.
            purchase.name = purchase.productId = productId;
            purchase.amount = amount;
            return purchase;
        }

        static T Anim<T>(GameObject target, AnimationCurve curve, float duration, int loops, float delay = 0,
            AnimationEndAction endAction = AnimationEndAction.NONE) where T : TransformAnimation
        {
            var animation = target.AddComponent<T>();
            animation.curve = curve;
            animation.duration = duration;
            animation.loops = loops;
            animation.delay = delay;
            animation.endAction = endAction;
            // Every animation built here applies to all three axes unless the caller clears some.
            animation.applyToX = animation.applyToY = animation.applyToZ = true;
            return animation;
        }

        /// <summary>
        /// An arrow's endless grow-in pulse and bob.
        /// </summary>
        static void Pulse(GameObject arrow)
        {
            // Scale swings 0.9 to 1.1 to 0.9 each second after a 0.3 s delay. A loop count of 0 is
            // what makes both animations endless.
            Anim<ScaleAnimation>(arrow, Keys(.9f, 1.1f, .9f), 1, 0, .3f);
            var bob = Anim<PositionAnimation>(arrow, Keys(0, 20, 0), 1, 0);
            // The bob moves up 20 units and back, on y only.
            bob.applyToX = bob.applyToZ = false;
        }

        /// <summary>
        /// A one-shot particle effect that removes itself after a second.
        /// </summary>
        GameObject Effect(string name)
        {
            var effect = Obj(name, prefabs, typeof(ParticleSystem));
            // A constant 1-to-1 scale changes nothing visible; it serves as a one-second timer
            // whose end destroys the effect.
            Anim<ScaleAnimation>(effect, Keys(1, 1), 1, 1, 0, AnimationEndAction.DESTROY_GAME_OBJECT);
            return effect;
        }

        /// <summary>
        /// Moving legs advance linearly from 0 to 1 across the slot; others get an empty xz curve.
        /// Heights are spread evenly over the leg's time.
        /// </summary>
        static TranslationLegAnimation Leg(LegType type, bool moves, params float[] y) => new TranslationLegAnimation
        {
            type = type, xzCurve = moves ? AnimationCurve.Linear(0, 0, 1, 1) : Keys(), yCurve = Keys(y)
        };

        /// <summary>
        /// Every leg: walkers stay on the ground, flyers travel at height 1, bounces arc from a
        /// character's back (0.5), falls sink to -5 where the fall has shrunk them away.
        /// </summary>
        static LegConfiguration Legs()
        {
            var c = ScriptableObject.CreateInstance<LegConfiguration>();
            c.walk = Leg(LegType.WALK, true);
            // A stop edges 0.3 forward and back, with no height curve.
            c.stop = new TranslationLegAnimation { type = LegType.STOP, xzCurve = Keys(0, .3f, 0), yCurve = Keys() };
            c.groundToFall = Leg(LegType.GROUND_TO_FALL, false, 0, -5);
            c.takeOff = Leg(LegType.TAKE_OFF, false, 0, 1);
            c.fly = Leg(LegType.FLY, true, 1, 1);
            c.land = Leg(LegType.LAND, false, 1, 0);
            c.flyToFall = Leg(LegType.FLY_TO_FALL, false, 1, -5);
            c.flyToBounce = Leg(LegType.FLY_TO_BOUNCE, true, 1, .5f);
            // Bounce legs pass through height 1.2 between the 0.5 back height and their end
            // height.
            c.bounceToGround = Leg(LegType.BOUNCE_TO_GROUND, true, .5f, 1.2f, 0);
            c.bounceToBounce = Leg(LegType.BOUNCE_TO_BOUNCE, true, .5f, 1.2f, .5f);
            c.bounceToFall = Leg(LegType.BOUNCE_TO_FALL, true, .5f, 1.2f, -5);
            c.jump = Leg(LegType.JUMP, true, 0, 1, 0);
            c.jumpToBounce = Leg(LegType.JUMP_TO_BOUNCE, true, 0, 1, .5f);
            c.jumpToFall = Leg(LegType.JUMP_TO_FALL, true, 0, 1, -5);
            return c;
        }

        /// <summary>
        /// A character prefab: walkers go up to distance slots, the grasshopper jumps one, flyers
        /// fly distance slots.
        /// </summary>
        GameObject Insect(CharacterType type, LegConfiguration legs, int distance)
        {
            var name = type.ToString();
            // The type name is recased for the object: GRASSHOPPER becomes Grasshopper.
            var insect = Obj(name[0] + name.Substring(1).ToLower(), prefabs);
            insect.AddComponent<Character>().type = type;
            if (type == CharacterType.GRASSHOPPER)
            {
                var jumping = insect.AddComponent<JumpingMovement>();
                jumping.legCfg = legs;
                // Jumps take 0.35 s, bounces 0.3 s and falls 0.5 s.
                jumping.jumpDuration = jumping.jumpToBounceDuration = .35f;
                jumping.bounceToBounceDuration = jumping.bounceToGroundDuration = .3f;
                jumping.jumpToFallDuration = jumping.bounceToFallDuration = .5f;
            }
            else if (type == CharacterType.BUTTERFLY || type == CharacterType.BUMBLEBEE)
            {
                // Butterfly and bumblebee fly; everything not grasshopper or flyer walks.
                var flying = insect.AddComponent<FlyingMovement>();
                flying.travelDistance = distance;
                flying.legCfg = legs;
                flying.takeOffDuration = flying.landDuration = .15f;
                flying.flyDuration = flying.flyToBounceDuration = .2f;
                flying.bounceToBounceDuration = flying.bounceToGroundDuration = .3f;
                flying.fallDuration = flying.bounceToFallDuration = .5f;
            }
            else
            {
                var ground = insect.AddComponent<GroundMovement>();
                ground.travelDistance = distance;
                ground.legCfg = legs;
                ground.walkDuration = ground.stopDuration = .2f;
                ground.fallDuration = .5f;
            }
            Obj("Model", insect, typeof(Animator));
            // Each character gets a Model with an Animator and a Shadow with a ShadowClamp.
            Obj("Shadow", insect, typeof(MeshRenderer), typeof(ShadowClamp));
            return insect;
        }

        GameObject PointerPrefab(string name, Type effect)
        {
            var pointerObject = Obj(name, prefabs);
            var pointer = pointerObject.AddComponent<Pointer>();
            pointer.offsetY = .5f;
            pointer.offsetTowardsCamera = .5f;
            pointer.movementCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
            // Scale grows from 0.2 to full by a quarter of the animation, holds, and shrinks back
            // to 0.2 at the end.
            pointer.scalingCurve = Keys(.2f, 1, 1, 1, .2f);
            pointer.animationDuration = 1.5f;
            pointer.removalDuration = .3f;
            // The effect child is named after its type, such as ParticleSystem or TrailRenderer.
            Obj(effect.Name, pointerObject, effect);
            return pointerObject;
        }

        Theme NewTheme(string name, GameObject slot, GameObject wall, Color color)
        {
            var theme = ScriptableObject.CreateInstance<Theme>();
            theme.name = name;
            theme.slotPrefab = slot;
            theme.wallPrefab = wall;
            // Each theme gets its own particle template under the inactive holder.
            theme.environmentParticles = Obj(name + "Particles", prefabs, typeof(ParticleSystem));
            theme.levelButtonColor = color;
            theme.backgroundMaterial = new Material { name = name };
            return theme;
        }

        T NewMenu<T>(string name, string title) where T : Menu
        {
            // menus must already be set, or this dereferences null.
            var menu = Obj(name, menus.gameObject, typeof(RectTransform)).AddComponent<T>();
            menu.menus = menus;
            // Every menu is recorded here; menus.all is filled from this list at the end of
            // Create.
            all.Add(menu);
            if (title != null) Txt(menu.gameObject, "Title", title);
            return menu;
        }

        /// <summary>
        /// A Text; one with '|' is localized, shown in the current language.
        /// </summary>
        Text Txt(GameObject parent, string name, string text)
        {
            var label = Obj(name, parent).AddComponent<Text>();
            // Text without '|' is plain, including the empty string. The level template and the
            // separate compliment entries rely on this split.
            if (text.Contains('|'))
            {
                var localized = label.gameObject.AddComponent<LocalizedTemplateText>();
                localized.templates = text.Split('|');
                // The localized text is populated at build time with the argument 0.
                localized.Populate(0);
            }
            else label.text = text;
            return label;
        }

        /// <summary>
        /// A button with its label; with a cost, a press goes through a CoinAction that pays it and
        /// then runs onClick.
        /// </summary>
        Button Btn(GameObject parent, string name, string label, UnityAction onClick, int cost = 0)
        {
            var button = Obj(name, parent, typeof(Image)).AddComponent<Button>();
            Txt(button.gameObject, "Label", label);
            // With a cost, onClick goes only to the CoinAction, and the button triggers the
            // CoinAction instead. The cost text becomes part of the printed label.
            if (cost > 0)
            {
                Txt(button.gameObject, "Cost", cost.ToString());
                var coinAction = Coins(button.gameObject, cost);
                coinAction.action.AddListener(onClick);
                button.onClick.AddListener(coinAction.Trigger);
            }
            else if (onClick != null) button.onClick.AddListener(onClick);
            return button;
        }

        CoinAction Coins(GameObject target, int cost)
        {
            var coinAction = target.AddComponent<CoinAction>();
            // Reads expenditure and fx, so both must be set before the first paid button.
            coinAction.expenditure = expenditure;
            coinAction.cost = Int(cost);
            coinAction.successSound = fx.coinIncrease;
            coinAction.failSound = fx.button;
            // A fresh event, to which Btn adds the real click handler.
            coinAction.action = new UnityEvent();
            return coinAction;
        }

        /// <summary>
        /// A button that scales in when shown and out when hidden; hidden at first.
        /// </summary>
        TransitionButton Pop(GameObject parent, string name, string label, UnityAction onClick, int cost = 0)
        {
            var button = Btn(parent, name, label, onClick, cost).gameObject.AddComponent<TransitionButton>();
            button.transformationsDefinition = new TransformationsDefinition
            {
                transformations = new[]
                {
                    new TransformationDefinition
                    {
                        // The single transformation scales all three axes toward 1 over 0.25 s.
                        type = TransformationType.SCALE, curve = Timing(.25f), applyToX = true, applyToY = true, applyToZ = true,
                        oneValue = 1
                    }
                }
            };
            return button;
        }

        static ColorEnabledIndicator Indicator(Button button, Enableable enableable)
        {
            var indicator = button.gameObject.AddComponent<ColorEnabledIndicator>();
            indicator.enableable = enableable;
            // Enabled shows white and disabled grey; Host reads the colour back as on or off.
            indicator.enabledColor = Color.white;
            indicator.disabledColor = Color.grey;
            return indicator;
        }

        GameObjects Page(HintTutorial tutorial, string text) =>
            new GameObjects { values = new[] { Txt(tutorial.gameObject, "Page", text).gameObject } };

        /// <summary>
        /// A compliment entry holds one text per language.
        /// </summary>
        static SeriesText.Entry Entry(string texts) => new SeriesText.Entry { texts = texts.Split('|') };

        /// <summary>
        /// The earned-coins row, centred, with the first-completion amount.
        /// </summary>
        GameObject Earned(GameObject parent)
        {
            var row = Obj("EarnedCoins", parent, typeof(RectTransform));
            row.AddComponent<CenterChildren>().children = new Graphic[]
            {
                Txt(row, "Label", "Coins earned|Mynt vunna|Münzen verdient|Pièces gagnées|Monedas ganadas|Moedas ganhas|Monete vinte|Монеты получены|ได้เหรียญ|Koin didapat|获得金币|コイン獲得|코인 획득"),
                Txt(row, "Amount", "+" + progress.firstCompletionCoins)
            };
            return row;
        }

        ParticleFlowConfiguration Flow(GameObject parent)
        {
            var flow = Obj("CoinFlow", parent, typeof(RectTransform)).AddComponent<ParticleFlowConfiguration>();
            // The flow's particles are parented to the flow object itself.
            flow.parent = flow.gameObject;
            flow.particlePrefab = coinParticles;
            return flow;
        }
    }
}
