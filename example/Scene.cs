/*
 * Builds the whole scene graph in code before the engine receives it. Build makes an inactive root
 * holding one GameController object with every controller component, plus the camera, the 3×3
 * board of slots, wrappers and backgrounds, three spawn points, the UI, and the pooled effects. It
 * then assigns the references the controllers read. Prefabs are built under a separate inactive
 * Assets object that is never put under the root. Node creates every object and records each one
 * outside Assets in Named under its name, which Host uses to find buttons, texts and panels.
 */
using System;
using System.Collections.Generic;
using popsicklestickpuzzle;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Builds in code the scene that the engine would load: one GameController with Holder and
    /// the controllers, the 3×3 board, the spawn points, the UI, the effects and the prefabs.
    /// Every object is named after the field that holds it.
    /// </summary>
    public class Scene
    {
        #region Public Variables

        /// <summary>
        /// Holds every object that Node makes outside the Assets root, keyed by its GameObject
        /// name. A later object with the same name replaces the earlier one. The "Scene" root is
        /// not made by Node and is not in the map.
        /// </summary>
        public readonly Dictionary<string, GameObject> Named = new Dictionary<string, GameObject>();
        /// <summary>
        /// Stays inactive while Build runs, and is the only object passed to Engine.Load.
        /// </summary>
        public GameObject Root;
        public Holder Holder;
        /// <summary>
        /// The ControllerDrop on the GameController object. Host searches its DraggableList for
        /// pieces waiting at spawn points.
        /// </summary>
        public ControllerDrop Drop;
        /// <summary>
        /// Three spawn points. This same list instance is handed to ControllerCreate and
        /// ControllerTutorial, so all three share one list.
        /// </summary>
        public List<GameObject> SpawnPointList = new List<GameObject>();

        #endregion

        /// <summary>
        /// Each array has eight entries. Build turns them into Holder.ColorList and
        /// Holder.ColorBlindList, keeping the same order.
        /// </summary>
        private static readonly string[] colors = { "#E53935", "#1E88E5", "#43A047", "#FDD835", "#8E24AA", "#FB8C00", "#00ACC1", "#6D4C41" };
        private static readonly string[] colorBlindColors = { "#000000", "#E69F00", "#56B4E9", "#009E73", "#F0E442", "#0072B2", "#D55E00", "#CC79A7" };
        /// <summary>
        /// One row per piece prefab, in degrees about z. Prefab i gets one stick per angle, so
        /// prefab 0 has one stick, prefabs 1 and 2 have two, and prefab 3 has three.
        /// </summary>
        private static readonly float[][] pieceAngles = { new[] { 0f }, new[] { 0f, 90f }, new[] { 0f, 45f }, new[] { 0f, 45f, 90f } };

        /// <summary>
        /// Parent of every prefab. Node walks up to it to keep prefab parts out of Named, and
        /// because it is not under Root it is not part of what Engine.Load receives.
        /// </summary>
        private Transform assets;

        /// <summary>
        /// Builds the scene under an inactive root, then loads it: every Awake runs.
        /// </summary>
        public static Scene Load()
        {
            var scene = new Scene();
            // Build runs to completion first, so every field it assigns is already in place when
            // the root is handed to the engine.
            scene.Build();
            Engine.Load(scene.Root);
            return scene;
        }

        #region Building

        /// <summary>
        /// Creates a named object under parent and adds the given components in order. When ui is
        /// true the object gets a RectTransform from the start.
        /// </summary>
        private GameObject Node(string name, Transform parent, bool ui, params Type[] types)
        {
            GameObject go = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
            go.transform.parent = parent;
            foreach (Type type in types)
            {
                go.AddComponent(type);
            }
            // Walks up the parents. Reaching assets marks a prefab part, which is left out of
            // Named; reaching null marks a scene object. For example, StickPrefab's Outline climbs
            // to StickPrefab, then Assets, and is skipped, while ButtonPlay climbs to
            // MainMenuCanvas, then Scene, then null, and is registered.
            Transform top = parent;
            while (top != null && top != assets)
            {
                top = top.parent;
            }
            if (top == null)
            {
                Named[name] = go;
            }
            return go;
        }

        private T World<T>(string name, Transform parent, Vector3 position, params Type[] types) where T : Component
        {
            GameObject go = Node(name, parent, false, types);
            // Set after parenting, so this is a world position whatever the parent's placement.
            go.transform.position = position;
            return go.GetComponent<T>();
        }

        private T Ui<T>(string name, Transform parent, params Type[] types) where T : Component
        {
            return Node(name, parent, true, types).GetComponent<T>();
        }

        private Button ButtonOn(string name, Transform parent)
        {
            return Ui<Button>(name, parent, typeof(Image), typeof(Button));
        }

        private Text TextOn(string name, Transform parent)
        {
            return Ui<Text>(name, parent, typeof(Text));
        }

        private static Sprite Art(string name)
        {
            // A sprite that carries only a name; Host.Look prints that name to show which art is
            // assigned.
            return new Sprite { name = name };
        }

        private static Color Hex(string hex)
        {
            Color color;
            // The parse result is not checked; every entry in colors and colorBlindColors is in
            // #RRGGBB form.
            ColorUtility.TryParseHtmlString(hex, out color);
            return color;
        }

        private GameObject Stick(string name, Transform parent, float angle)
        {
            GameObject stick = Node(name, parent, false, typeof(SpriteRenderer), typeof(Stick));
            // The rotation is local, so a stick's angle inside a piece is relative to the piece.
            // Each stick also gets a child named Outline with its own SpriteRenderer.
            stick.transform.localRotation = Quaternion.Euler(0, 0, angle);
            Node("Outline", stick.transform, false, typeof(SpriteRenderer));
            return stick;
        }

        /// <summary>
        /// Builds count pooled effects at the origin under Root, adding the given renderer before
        /// T. With a count above one the names get an index (SomeEffectList0 to SomeEffectList3);
        /// with a count of 1 the name stays bare (ComboEffect).
        /// </summary>
        private List<T> Effects<T>(string name, int count, Type renderer) where T : Component
        {
            var list = new List<T>();
            for (int i = 0; i < count; i++)
            {
                list.Add(World<T>(name + (count > 1 ? i.ToString() : ""), Root.transform, Vector3.zero, renderer, typeof(T)));
            }
            return list;
        }

        private void Build()
        {
            // The root is switched off before any child is added, so nothing built here is active
            // in the hierarchy until the engine takes it.
            Root = new GameObject("Scene");
            Root.SetActive(false);
            // A second inactive root for the prefabs, never parented under Root.
            var assetRoot = new GameObject("Assets");
            assetRoot.SetActive(false);
            assets = assetRoot.transform;
            Transform root = Root.transform;

            // Holder, every controller and the AudioSource share this one object, so GetComponent
            // on it reaches any of them.
            GameObject controller = Node("GameController", root, false, typeof(Holder), typeof(ControllerMain), typeof(ControllerDrop),
                typeof(ControllerCreate), typeof(ControllerMatch), typeof(ControllerMatchOrMoveExist), typeof(ControllerScore),
                typeof(ControllerUI), typeof(ControllerUnityAd), typeof(ControllerImageFade), typeof(ControllerTutorial),
                typeof(ControllerBestScore), typeof(ControllerSave), typeof(ControllerRateUs), typeof(ControllerColorBlindMode),
                typeof(ControllerSFX), typeof(ControllerAdMob), typeof(ControllerPurchase), typeof(ControllerDayNight),
                typeof(ControllerFacebook), typeof(ControllerOneSignal), typeof(AudioSource));
            Holder = controller.GetComponent<Holder>();
            Drop = controller.GetComponent<ControllerDrop>();

            Camera camera = World<Camera>("ColorCameraBackground", root, new Vector3(0, 0, -10), typeof(Camera));
            // Camera.main finds this camera by its MainCamera tag. Host.Drag and
            // AlignByUIElement.SetPosition use it to convert between world and screen points.
            camera.gameObject.tag = "MainCamera";

            #region Prefabs

            // The single-stick template. The loop below adds one piece prefab per row of
            // pieceAngles, named DraggablePrefabList0 to DraggablePrefabList3.
            GameObject stickPrefab = Stick("StickPrefab", assets, 0f);
            var piecePrefabs = new List<GameObject>();
            for (int i = 0; i < pieceAngles.Length; i++)
            {
                GameObject piece = Node("DraggablePrefabList" + i, assets, false, typeof(Draggable), typeof(Rotatable), typeof(Scalable));
                for (int j = 0; j < pieceAngles[i].Length; j++)
                {
                    Stick("Stick" + j, piece.transform, pieceAngles[i][j]);
                }
                piecePrefabs.Add(piece);
            }

            #endregion

            #region Board

            Holder.ColorList = new List<Color>(Array.ConvertAll(colors, Hex));
            Holder.ColorBlindList = new List<Color>(Array.ConvertAll(colorBlindColors, Hex));
            Holder.DroppableList = new List<GameObject>();
            Holder.WrapperSticksList = new List<GameObject>();
            Holder.BackgroundList = new List<GameObject>();
            Holder.BubbleEffectList = new List<GameObject>();
            for (int i = 0; i < 9; i++)
            {
                // The column is i % 3 and the row is i / 3, with 3.5 units between them. Slot 0
                // sits at (-3.5, 4.5), slot 4 at (0, 1) and slot 8 at (3.5, -2.5).
                var position = new Vector3((i % 3 - 1) * 3.5f, 4.5f - i / 3 * 3.5f, 0);
                Holder.BackgroundList.Add(World<Transform>("BackgroundList" + i, root, position, typeof(Scalable), typeof(SpriteRenderer)).gameObject);
                SphereCollider slot = World<SphereCollider>("DroppableList" + i, root, position, typeof(Droppable), typeof(SphereCollider));
                // A radius of 1.6 spans 3.2 units, less than the 3.5-unit spacing, so neighbouring
                // slot colliders do not overlap.
                slot.radius = 1.6f;
                // Slots start closed; Host.Show reports a slot as open from this collider's
                // enabled flag.
                slot.enabled = false;
                slot.gameObject.layer = LayerMask.NameToLayer("Droppable");
                Holder.DroppableList.Add(slot.gameObject);
                // The wrapper is a child of its slot at the same position. Its CircleCollider2D
                // starts disabled, and Host.Tap refuses a slot while it stays that way.
                CircleCollider2D wrapper = World<CircleCollider2D>("WrapperSticksList" + i, slot.transform, position, typeof(Rotatable), typeof(CircleCollider2D));
                wrapper.enabled = false;
                Holder.WrapperSticksList.Add(wrapper.gameObject);
                Holder.BubbleEffectList.Add(World<Transform>("BubbleEffectList" + i, root, position, typeof(ParticleSystem), typeof(ControllerBubbleEffect)).gameObject);
            }
            for (int i = 0; i < 3; i++)
            {
                // Three plain transforms at y = -7, lined up with the board's columns at x = -3.5,
                // 0 and 3.5. Host looks for pieces within one unit of them.
                SpawnPointList.Add(World<Transform>("SpawnPointList" + i, root, new Vector3((i - 1) * 3.5f, -7f, 0)).gameObject);
            }

            #endregion

            #region UI

            Canvas mainMenu = Ui<Canvas>("MainMenuCanvas", root, typeof(Canvas), typeof(Image));
            // The main menu, settings, about and how-to-play canvases start inactive.
            // PanelGamePlay, GameOverPanel and CanvasRateUs are left active.
            mainMenu.gameObject.SetActive(false);
            Transform menu = mainMenu.transform;
            Button play = ButtonOn("ButtonPlay", menu);
            Button reset = ButtonOn("ButtonReset", menu);
            reset.gameObject.SetActive(false);
            Button settings = ButtonOn("ButtonSettings", menu);
            Button about = ButtonOn("ButtonAbout", menu);
            Button howToPlay = ButtonOn("ButtonHowToPlay", menu);
            Button leaderboard = ButtonOn("ButtonLeaderboard", menu);
            // The Image starts with one named sprite, and SwitchImagesForPlatform holds the other
            // in imageIOS.
            leaderboard.gameObject.AddComponent<SwitchImagesForPlatform>().imageIOS = Art("GameCenter");
            leaderboard.GetComponent<Image>().sprite = Art("GooglePlayGames");
            Button noAds = ButtonOn("ButtonNoAds", menu);
            Text bestMenu = TextOn("BestScoreMainMenu", menu);
            Image bestImageMenu = Ui<Image>("BestScoreImageMainMenu", menu, typeof(Image));
            Ui<Image>("ImageGameTitle", menu, typeof(Image), typeof(ImageGameTitle));

            Canvas settingsCanvas = Ui<Canvas>("SettingsCanvas", root, typeof(Canvas), typeof(Image));
            settingsCanvas.gameObject.SetActive(false);
            Button dayNightButton = ButtonOn("ButtonDayNight", settingsCanvas.transform);
            Button colorBlind = ButtonOn("ButtonColorBlind", settingsCanvas.transform);
            Button sound = ButtonOn("ButtonSound", settingsCanvas.transform);
            Button restore = ButtonOn("ButtonRestoreIAP", settingsCanvas.transform);

            Canvas aboutCanvas = Ui<Canvas>("AboutCanvas", root, typeof(Canvas), typeof(Image));
            aboutCanvas.gameObject.SetActive(false);
            Canvas howToPlayCanvas = Ui<Canvas>("HowToPlayCanvas", root, typeof(Canvas));
            howToPlayCanvas.gameObject.SetActive(false);

            FadeFromTop gamePlay = Ui<FadeFromTop>("PanelGamePlay", root, typeof(FadeFromTop));
            Button pause = ButtonOn("ButtonPause", gamePlay.transform);
            Text score = TextOn("ScoreText", gamePlay.transform);
            Text bestGamePlay = TextOn("BestScoreGamePlay", gamePlay.transform);
            Text combo = TextOn("ComboText", gamePlay.transform);
            // Placed in screen pixels: centred across and at 85% of the screen height, so a
            // 1080×1920 screen gives (540, 1632). ComboEffect is aligned under this text later in
            // Build.
            combo.transform.position = new Vector3(Screen.width / 2f, Screen.height * 0.85f, 0);
            Image crown = Ui<Image>("CrownImage", gamePlay.transform, typeof(Image));

            Image gameOver = Ui<Image>("GameOverPanel", root, typeof(Image), typeof(PanelGameOverAnimation));
            Transform over = gameOver.transform;
            Button watchVideo = ButtonOn("ButtonWatchVideo", over);
            Ui<Image>("WatchVideoIcon", watchVideo.transform, typeof(Image));
            Image counter = Ui<Image>("ImageWatchVideoCounter", over, typeof(Image));
            Image gameOverImage = Ui<Image>("GameOverImage", over, typeof(Image));
            Button restart = ButtonOn("ButtonRestart", over);
            Button home = ButtonOn("ButtonReturnMainMenu", over);
            Button leaderboardGameOver = ButtonOn("ButtonLeaderboardGameOver", over);
            Text continueText = TextOn("GameOverContinueText", over);
            Transform tips = Ui<ShowTip>("ShowTip", over, typeof(ShowTip)).transform;
            // Three tip texts, Tip0 to Tip2, all start inactive under ShowTip.
            for (int i = 0; i < 3; i++)
            {
                TextOn("Tip" + i, tips).gameObject.SetActive(false);
            }

            Canvas rateUs = Ui<Canvas>("CanvasRateUs", root, typeof(Canvas));
            var stars = new List<Button>();
            // Five star buttons, named StarButtonList0 to StarButtonList4 in list order.
            for (int i = 0; i < 5; i++)
            {
                stars.Add(ButtonOn("StarButtonList" + i, rateUs.transform));
            }
            Button later = ButtonOn("ButtonRateUsLater", rateUs.transform);
            Button rateContinue = ButtonOn("ButtonRateUsContinue", rateUs.transform);
            Text thankYou = TextOn("TextThankYou", rateUs.transform);

            FadeFromTop title = Ui<FadeFromTop>("textGameTitle", root, typeof(Text), typeof(FadeFromTop));
            DirectionInfo direction = Ui<DirectionInfo>("textDirectionInfo", root, typeof(Text), typeof(DirectionInfo));
            ImageDirectionInfo directionImage = Ui<ImageDirectionInfo>("imageDirectionInfo", root, typeof(Image), typeof(ImageDirectionInfo));
            // Finger starts at y = -15, below the spawn row. It, Circle and both arrows are
            // switched off only after the arrows' children exist.
            GameObject finger = World<Transform>("Finger", root, new Vector3(0, -15, 0), typeof(SpriteRenderer)).gameObject;
            GameObject circle = World<Transform>("Circle", root, Vector3.zero, typeof(SpriteRenderer)).gameObject;
            var arrows = new GameObject[2];
            for (int i = 0; i < 2; i++)
            {
                ControllerWrapperArrow arrow = World<ControllerWrapperArrow>("WrapperArrow" + i, root, Vector3.zero, typeof(ControllerWrapperArrow));
                arrow.ArrowList = new List<GameObject>();
                for (int j = 0; j < 3; j++)
                {
                    SpriteRenderer piece = World<SpriteRenderer>("WrapperArrow" + i + "Arrow" + j, arrow.transform, Vector3.zero, typeof(SpriteRenderer));
                    // White with zero alpha, so each arrow sprite is invisible until its colour
                    // changes.
                    piece.color = new Color(1, 1, 1, 0);
                    arrow.ArrowList.Add(piece.gameObject);
                }
                arrows[i] = arrow.gameObject;
            }
            finger.SetActive(false);
            circle.SetActive(false);
            arrows[0].SetActive(false);
            arrows[1].SetActive(false);

            RectTransform fadePanel = Ui<RectTransform>("Panel", root);
            var fadeImages = new List<Image>();
            for (int i = 0; i < 3; i++)
            {
                fadeImages.Add(Ui<Image>("fadeImageList" + i, fadePanel, typeof(Image)));
            }

            Image restoreFeedback = Ui<Image>("RestoreFeedbackPanel", root, typeof(Image));
            Text restoreText = TextOn("RestoreFeedbackText", restoreFeedback.transform);
            GameObject alreadyPurchased = Ui<Image>("AlreadyPurchasedFeedback", root, typeof(Image)).gameObject;
            // A scale of zero hides this feedback while the object stays active.
            alreadyPurchased.transform.localScale = Vector3.zero;

            Ui<Image>("ImageRotatableBackground", root, typeof(Image), typeof(ImageRotatableBackground));
            Ui<IndentationBottom>("IndentationBottom", root, typeof(IndentationBottom)).Factor = 0.3f;
            World<Swiss>("Swiss", root, Vector3.zero, typeof(Swiss)).Factor = -1f;
            World<Test>("Test", root, Vector3.zero, typeof(Test));

            #endregion

            #region Effects

            var main = controller.GetComponent<ControllerMain>();
            main.StickPrefab = stickPrefab;
            main.SomeEffectList = Effects<ControllerBubbleEffect>("SomeEffectList", 4, typeof(ParticleSystem));
            main.SomeLineEffectList = Effects<ControllerLine>("SomeLineEffectList", 4, typeof(LineRenderer));
            main.ComboEffect = Effects<ControllerBubbleEffect>("ComboEffect", 1, typeof(ParticleSystem))[0];
            // IsAutoStop is turned off on ComboEffect alone; the other bubble effects keep their
            // default.
            main.ComboEffect.IsAutoStop = false;
            main.ABUIE = main.ComboEffect.gameObject.AddComponent<AlignByUIElement>();
            main.ABUIE.UIElement = (RectTransform)combo.transform;
            // ControllerMain and PanelGamePlay hold the same AlignByUIElement instance, which
            // points at the combo text.
            gamePlay.abuie = main.ABUIE;

            var match = controller.GetComponent<ControllerMatch>();
            // Three horizontal effects (LineHEffect0..2) and three vertical ones
            // (LineVEffect0..2). Below them come one LineLREffect and one LineRLEffect under their
            // bare names.
            match.LineHEffect = Effects<ControllerLine>("LineHEffect", 3, typeof(LineRenderer));
            match.LineVEffect = Effects<ControllerLine>("LineVEffect", 3, typeof(LineRenderer));
            match.LineLREffect = Effects<ControllerLine>("LineLREffect", 1, typeof(LineRenderer))[0];
            match.LineRLEffect = Effects<ControllerLine>("LineRLEffect", 1, typeof(LineRenderer))[0];

            #endregion

            #region Controllers' fields

            var create = controller.GetComponent<ControllerCreate>();
            // ControllerCreate, ControllerTutorial and ControllerDayNight receive the same
            // piecePrefabs list instance. Create and tutorial also share Scene's own
            // SpawnPointList.
            create.DraggablePrefabList = piecePrefabs;
            create.SpawnPointList = SpawnPointList;

            var ui = controller.GetComponent<ControllerUI>();
            ui.MainMenuCanvas = mainMenu;
            ui.SettingsCanvas = settingsCanvas;
            ui.AboutCanvas = aboutCanvas;
            ui.HowToPlayCanvas = howToPlayCanvas;
            ui.PanelGamePlay = gamePlay;
            ui.ImageWatchVideoCounter = counter;
            ui.ButtonHowToPlay = howToPlay;
            ui.ButtonPlay = play;
            ui.ButtonReset = reset;
            ui.ButtonReturnMainMenu = home;
            ui.ButtonRestart = restart;
            ui.ButtonSettings = settings;
            ui.ButtonAbout = about;
            ui.ButtonPause = pause;
            ui.ButtonLeaderboard = leaderboard;
            ui.ButtonLeaderboardGameOver = leaderboardGameOver;
            ui.ButtonNoAds = noAds;
            ui.ButtonRestoreIAP = restore;
            ui.ScoreText = score;
            ui.ComboText = combo;
            ui.GameOverPanel = gameOver.gameObject;
            ui.ButtonWatchVideo = watchVideo;
            ui.GameOverImage = gameOverImage;
            // These four buttons are created here under the about canvas and are registered in
            // Named like the rest.
            ui.ButtonStore = ButtonOn("ButtonStore", aboutCanvas.transform);
            ui.ButtonWeb = ButtonOn("ButtonWeb", aboutCanvas.transform);
            ui.ButtonFacebookPage = ButtonOn("ButtonFacebookPage", aboutCanvas.transform);
            ui.ButtonInstagram = ButtonOn("ButtonInstagram", aboutCanvas.transform);

            var fade = controller.GetComponent<ControllerImageFade>();
            fade.Panel = fadePanel;
            fade.fadeImageList = fadeImages;

            var tutorial = controller.GetComponent<ControllerTutorial>();
            tutorial.DraggablePrefabList = piecePrefabs;
            tutorial.SpawnPointList = SpawnPointList;
            tutorial.panelGamePlay = gamePlay;
            tutorial.textGameTitle = title;
            tutorial.textDirectionInfo = direction;
            tutorial.imageDirectionInfo = directionImage;
            tutorial.Finger = finger;
            tutorial.Circle = circle;
            tutorial.WrapperArrow0 = arrows[0];
            tutorial.WrapperArrow1 = arrows[1];

            var best = controller.GetComponent<ControllerBestScore>();
            // ControllerBestScore gets the same Holder component that sits beside it on the
            // GameController object.
            best.holder = Holder;
            best.BestScoreMainMenu = bestMenu;
            best.BestScoreGamePlay = bestGamePlay;

            var rate = controller.GetComponent<ControllerRateUs>();
            rate.CanvasRateUs = rateUs;
            rate.StarButtonList = stars;
            // Star, colour-blind, sound and day/night sprites are all Art sprites that carry only
            // a name.
            rate.StarYellow = Art("StarYellow");
            rate.StarGray = Art("StarGray");
            rate.ButtonRateUsLater = later;
            rate.ButtonRateUsContinue = rateContinue;
            rate.TextThankYou = thankYou;

            var colorBlindMode = controller.GetComponent<ControllerColorBlindMode>();
            colorBlindMode.ButtonColorBlind = colorBlind;
            colorBlindMode.ButtonModeOnSprite = Art("ColorBlindOn");
            colorBlindMode.ButtonModeOffSprite = Art("ColorBlindOff");

            var sfx = controller.GetComponent<ControllerSFX>();
            // These clips carry only a name.
            sfx.SFXMatch = new AudioClip { name = "SFXMatch" };
            sfx.SFXPlace = new AudioClip { name = "SFXPlace" };
            sfx.SFXRay = new AudioClip { name = "SFXRay" };
            sfx.SFXRotate = new AudioClip { name = "SFXRotate" };
            sfx.ButtonSound = sound;
            sfx.ButtonSoundOnSprite = Art("SoundOn");
            sfx.ButtonSoundOffSprite = Art("SoundOff");

            var purchase = controller.GetComponent<ControllerPurchase>();
            purchase.RestoreFeedbackPanel = restoreFeedback.gameObject;
            purchase.RestoreFeedbackText = restoreText;
            purchase.AlreadyPurchasedFeedback = alreadyPurchased;

            var dayNight = controller.GetComponent<ControllerDayNight>();
            dayNight.ButtonDayNight = dayNightButton;
            dayNight.ButtonDaySprite = Art("Day");
            dayNight.ButtonNightSprite = Art("Night");
            dayNight.ColorCameraBackground = camera;
            // ConvertAll builds a new list of the nine background SpriteRenderers in slot order.
            // Later changes to Holder.BackgroundList do not reach it.
            dayNight.ColorDroppableBackgroundList = Holder.BackgroundList.ConvertAll(b => b.GetComponent<SpriteRenderer>());
            dayNight.ColorScore = score;
            dayNight.ColorBestScoreGamePlay = bestGamePlay;
            dayNight.ColorBestScoreMainMenu = bestMenu;
            dayNight.ColorCombo = combo;
            dayNight.ColorPauseButton = pause.GetComponent<Image>();
            dayNight.ColorAboutPanelBackgorund = aboutCanvas.GetComponent<Image>();
            dayNight.ColorSettingsPanelBackgorund = settingsCanvas.GetComponent<Image>();
            dayNight.ColorMainMenuBackground = mainMenu.GetComponent<Image>();
            dayNight.ColorBestScoreImageMainMenu = bestImageMenu;
            dayNight.ColorResetButton = reset.GetComponent<Image>();
            dayNight.CrownImage = crown;
            dayNight.GameOverPanel = gameOver;
            dayNight.GameOverHomeButton = home.GetComponent<Image>();
            dayNight.GameOverLeaderboard = leaderboardGameOver.GetComponent<Image>();
            dayNight.GameOverRestart = restart.GetComponent<Image>();
            dayNight.GameOverContinueButton = watchVideo.GetComponent<Image>();
            dayNight.GameOverContinueText = continueText;
            dayNight.PrefabList = piecePrefabs;
            dayNight.PrefabStick = stickPrefab;

            #endregion
        }

        #endregion
    }
}
