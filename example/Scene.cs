using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Anima2D;
using VoxelBusters.NativePlugins.Demo;

/// <summary>
/// Builds the one scene of the game in plain code: every script of src/ on the object the code
/// implies, the values the code needs, and blank placeholders for the art. Everything is built
/// under an inactive root, which is then activated, so Awake and OnEnable run in creation order
/// and Start at the first frame in the same order, as on a scene load.
/// </summary>
static partial class Scene
{
    /// <summary>
    /// Sizes shared with the level data: the hero runs on a ring of this radius round the skull, a
    /// bullet's trigger is half its scale, and bullets leave play beyond the game area.
    /// </summary>
    public const float RING_RADIUS = 3f;
    public const float HERO_RADIUS = 0.25f;
    public const float BULLET_RADIUS = 0.5f;
    public const float GAME_AREA_RADIUS = 8f;

    /// <summary>
    /// Where the hero starts, on the left of the ring: Player turns _CenterPoint to (0, 180, 0),
    /// which carries the hero's local (RING_RADIUS, 0, 0) there. Not straight above or below the
    /// spawner, where an aiming spawner's LookAt would have no defined up.
    /// </summary>
    static readonly Vector3 HERO_START = new Vector3(-RING_RADIUS, 0, 0);

    public static Transform Canvas;
    public static Transform PanelsParrent;

    /// <summary>
    /// Pop-ups that catch every tap while shown, from the lowest to the topmost.
    /// </summary>
    public static readonly List<CanvasGroup> Modals = new List<CanvasGroup>();

    /// <summary>
    /// The panels `show` names: the children of PanelsParrent, then the pop-ups.
    /// </summary>
    public static readonly List<CanvasGroup> Panels = new List<CanvasGroup>();

    public static void Build()
    {
        GameObject root = new GameObject("Scene");
        root.SetActive(false);
        Kit.Blanks = new GameObject("Blanks").transform;
        Kit.Blanks.gameObject.SetActive(false);
        Transform r = root.transform;

        // Managers. GameStateManager starts first: the others report to it from their Start.
        GameStateManager gameState = Kit.Add<GameStateManager>(Kit.Obj("GameStateManager", r));
        gameState.NumberOfNeeded = 12;
        Kit.Add<EventManager>(Kit.Obj("EventManager", r));
        Kit.Add<DataController>(Kit.Obj("DataController", r));
        GameObject audio = Kit.Obj("AudioManager", r);
        AudioManager audioManager = Kit.Add<AudioManager>(audio);
        audioManager.MusicSource = new[] { audio.AddComponent<AudioSource>() };
        audioManager.MusicSource[0].clip = (AudioClip)Kit.Blank(typeof(AudioClip), "Music");
        Kit.Set(audioManager, "_SoundsSource", audio.AddComponent<AudioSource>());
        Kit.Add<AdManager>(Kit.Obj("AdManager", r));
        Kit.Add<RateUsScript>(Kit.Obj("RateUsScript", r));
        Kit.Add<FirebaseManager>(Kit.Obj("FirebaseManager", r));
        Kit.Add<SocialManager>(Kit.Obj("SocialManager", r));
        Kit.Add<NotificationController>(Kit.Obj("NotificationController", r));
        Kit.Add<ShareController>(Kit.Obj("ShareController", r));
        Kit.Add<Utility>(Kit.Obj("ScreenshotUtility", r));
        EffectsManager effects = Kit.Add<EffectsManager>(Kit.Obj("EffectsManager", r));
        ColorControler colors = Kit.Add<ColorControler>(Kit.Obj("ColorControler", r));

        World world = BuildWorld(r, effects, colors);
        BuildCanvas(r, world, gameState);

        // The main-menu skull goes last, so its script starts after UI's: UI's start panel reports
        // the main menu (as any unlisted panel does), and the skull's own ready-to-start handler,
        // which hides it for the run, must come after that.
        world.MenuSkull.transform.SetParent(r, false);

        Kit.FillBlanks();
        root.SetActive(true);
    }

    /// <summary>
    /// What the canvas needs from the world.
    /// </summary>
    class World
    {
        public Player Player;
        public DiamondController Diamonds;
        public MeshRenderer SkullRenderer;
        public GameObject SkullBone;
        public GameObject AnimatingSkullBone;
        public GameObject MenuSkull;
    }

    static World BuildWorld(Transform r, EffectsManager effects, ColorControler colors)
    {
        World world = new World();
        Transform w = Kit.Obj("World", r).transform;

        // Camera.main, behind the play plane (z = 0) and looking along +z.
        GameObject cameraObject = Kit.Obj("Main Camera", w, new Vector3(0, 0, -10));
        cameraObject.tag = "MainCamera";
        cameraObject.AddComponent<Camera>();
        Kit.Add<EnableCameraDepthInForward>(cameraObject);
        EventCameraShake shake = Kit.Add<EventCameraShake>(cameraObject);
        Kit.Set(shake, "_DurationArray", new[] { 0.15f, 0.4f });
        Kit.Set(shake, "_MagnitudeArray", new[] { 0.1f, 0.3f });
        Kit.Set(shake, "_MovableGOArraySmall", new[] { cameraObject });
        Kit.Set(shake, "_MovableGOArrayBig", new[] { cameraObject });

        // Background: the spiral plane and the parallax strip.
        GameObject spiral = Kit.Obj("Spiral", w, new Vector3(0, 0, 5));
        MeshRenderer spiralRenderer = spiral.AddComponent<MeshRenderer>();
        spiralRenderer.material = (Material)Kit.Blank(typeof(Material), "SpiralMaterial");
        Kit.Add<SpiralPlaneController>(spiral);
        GameObject parallax = Kit.Obj("Parallax", w, new Vector3(0, -6, 4));
        SpriteCycle strip = Kit.Add<SpriteCycle>(parallax);
        for (int i = 0; i < 3; i++)
        {
            SpriteRenderer part = Kit.Obj("Strip" + i, parallax.transform).AddComponent<SpriteRenderer>();
            part.sprite = (Sprite)Kit.Blank(typeof(Sprite), "Strip" + i);
            strip.spriteRenderers.Add(part);
        }
        SpriteCycleParallax parallaxScript = Kit.Add<SpriteCycleParallax>(parallax);
        parallaxScript.target = cameraObject.transform;
        parallaxScript.factor = new Vector2(0.1f, 0.1f);

        // The ring: _CenterPoint turns round the skull and carries the hero at the ring radius.
        GameObject ring = Kit.Obj("Ring", w);
        Image circle = Kit.Ui("Circle", ring.transform).AddComponent<Image>();
        Image fillingCircle = Kit.Ui("FillingCircle", ring.transform).AddComponent<Image>();
        GameObject centerPoint = Kit.Obj("CenterPoint", w);
        GameObject hero = Kit.Obj("Hero", centerPoint.transform, new Vector3(RING_RADIUS, 0, 0));
        SphereCollider heroTrigger = Trigger(hero, HERO_RADIUS);
        Player player = Kit.Add<Player>(hero);
        world.Player = player;
        GameObject zenon = Kit.Obj("Zenon", hero.transform);
        Animator zenonAnimator = zenon.AddComponent<Animator>();
        ZenonEmotionController emotions = Kit.Add<ZenonEmotionController>(zenon);
        Kit.Add<Billboard>(zenon);
        Kit.Set(emotions, "_ZenonMainAnimator", zenonAnimator);
        Kit.Set(emotions, "_ZenonEyesAnimator", Kit.Obj("Eyes", zenon.transform).AddComponent<Animator>());
        Kit.Set(emotions, "_SpriteMeshInstance", zenon.AddComponent<SpriteMeshInstance>());
        // Unity's AnimationEvent on the hero's happy state, its default state, and its idle picker.
        zenonAnimator.defaultState = "Happy";
        zenonAnimator.AddEvent("Happy", 0f, "Evt_ResetSpritesToStandard");
        // The one-shot faces go back to the happy state when their clip ends, which unlocks them.
        zenonAnimator.AddEvent("FinishedCircle", 1f, "Evt_ResetSpritesToStandard");
        zenonAnimator.AddEvent("DiamondCollected", 1f, "Evt_ResetSpritesToStandard");
        zenonAnimator.AddBehaviour("Happy", ScriptableObject.CreateInstance<RandomizeIdles>());
        GameObject emotionTrigger = Kit.Obj("EmotionTrigger", hero.transform);
        Kit.Add<BulletCollisionCall>(emotionTrigger);
        TrailRenderer trail = hero.AddComponent<TrailRenderer>();
        Kit.Set(player, "_CenterPoint", centerPoint);
        Kit.Set(player, "_FillingCircleImage", fillingCircle);
        Kit.Set(player, "_Circle", circle.gameObject);
        Kit.Set(player, "_PlayerModel", zenon);
        Kit.Set(player, "_PlayerBall", Kit.Obj("Ball", hero.transform));
        Kit.Set(player, "_TrailRenderer", trail);
        Kit.Set(player, "_EmotionController", emotions);
        Kit.Set(player, "_PlayerCircle", hero.AddComponent<ParticleSystem>());
        Kit.Set(player, "_PlayerMainTrigger", heroTrigger);
        Kit.Set(player, "_PlayerEmotionTrigger", Trigger(emotionTrigger, 1f));

        // Diamonds start at the hero's start on the ring and are spread round its centre.
        GameObject diamondPrefab = Kit.Obj("Diamond", Kit.Blanks);
        Trigger(diamondPrefab, 0.3f).gameObject.tag = "Diamond";
        diamondPrefab.AddComponent<MeshRenderer>();
        GameObject diamonds = Kit.Obj("DiamondController", w, HERO_START);
        DiamondController diamondController = Kit.Add<DiamondController>(diamonds);
        world.Diamonds = diamondController;
        Kit.Set(diamondController, "_Center", centerPoint);
        Kit.Set(diamondController, "_DiamondPrefab", diamondPrefab);
        Kit.Set(diamondController, "_DiamondGlow", Kit.Obj("DiamondGlow", w));
        Kit.Set(diamondController, "_DiamondsParentFormGame", Kit.Obj("DiamondsInGame", w));
        Kit.Set(diamondController, "_DiamondsParentFormGift", Kit.Obj("DiamondsInGift", w));

        // The spawner at the origin, turned so its local Y is the world Z axis: bullets fan out
        // round Y, in the play plane.
        GameObject bulletPrefab = Kit.Obj("Bullet", Kit.Blanks);
        bulletPrefab.tag = "Enemy";
        Trigger(bulletPrefab, BULLET_RADIUS);
        bulletPrefab.AddComponent<MeshRenderer>();
        bulletPrefab.AddComponent<BulletController>();
        GameObject spawner = Kit.Obj("Spawner", w);
        spawner.transform.rotation = Quaternion.Euler(90, 0, 0);
        Orbiting orbiting = Kit.Add<Orbiting>(spawner);
        RespawnController respawn = Kit.Add<RespawnController>(spawner);
        Kit.Set(respawn, "_BulletsParent", Kit.Obj("Bullets", w).transform);
        Kit.Set(respawn, "_BulletPrefab", bulletPrefab);
        Kit.Set(respawn, "_RespawnOrbiter", orbiting);
        Levels.Fill(respawn, System.IO.Path.Combine(System.AppContext.BaseDirectory, "Levels.txt"));

        // The skull in the centre: its model, two eyes that follow the hero, and the hat bone.
        GameObject skull = Kit.Obj("Skull", w);
        Animator skullAnimator = skull.AddComponent<Animator>();
        skullAnimator.AddEvent("FlyInFromTop", 0f, "Evt_SkullStartFlyIn");
        skullAnimator.AddEvent("FlyInFromTop", 1f, "Evt_SkullFinishedFlyIn");
        GameObject skullModel = Kit.Obj("F_Skullfinal", skull.transform);
        world.SkullRenderer = skullModel.AddComponent<MeshRenderer>();
        world.SkullBone = Kit.Obj("SkullBone", skullModel.transform, new Vector3(0, 1, 0));
        SkullController skullController = Kit.Add<SkullController>(skull);
        Kit.Set(skullController, "_SkullLookAtPlayerScripts", new[]
        {
            Kit.Add<SkullLookAtPlayer>(Kit.Obj("EyeLeft", skullModel.transform, new Vector3(-0.3f, 0.2f, 0))),
            Kit.Add<SkullLookAtPlayer>(Kit.Obj("EyeRight", skullModel.transform, new Vector3(0.3f, 0.2f, 0)))
        });
        skullController._curve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 1));

        // The skull that peeks on the main menu, with its own hat bone.
        GameObject menuSkull = Kit.Obj("MainMenuSkull", w);
        menuSkull.AddComponent<Animator>();
        GameObject menuSkullModel = Kit.Obj("SkullModel", menuSkull.transform);
        world.AnimatingSkullBone = Kit.Obj("SkullBone", menuSkullModel.transform, new Vector3(0, 1, 0));
        SkullMainScreenAnimation menuSkullScript = Kit.Add<SkullMainScreenAnimation>(menuSkull);
        Kit.Set(menuSkullScript, "skullGO", menuSkullModel);
        Kit.Set(menuSkullScript, "skullHatGO", world.AnimatingSkullBone);
        world.MenuSkull = menuSkull;

        // The zone of the zone modes: its reflector covers the hero's start, hidden until used.
        GameObject area = Kit.Obj("Area", w);
        GameObject reflector = Kit.Obj("Reflector", area.transform, HERO_START);
        reflector.tag = "Area";
        Trigger(reflector, 1.5f);
        Kit.Set(Kit.Add<AreaController>(area), "_Reflector", reflector.AddComponent<SpriteRenderer>());
        reflector.SetActive(false);

        // The play area: bullets leaving it are off screen.
        GameObject gameArea = Kit.Obj("GameArea", w);
        Trigger(gameArea, GAME_AREA_RADIUS);
        Kit.Add<GameAreaControler>(gameArea);

        // Effects, and the trail particle that follows the hero.
        GameObject followTrail = Kit.Obj("PlayerFollowTrail", w);
        Follow follow = Kit.Add<Follow>(followTrail);
        follow.target = hero.transform;
        Kit.Set(effects, "_PlayerFollowTrailEffect", followTrail.AddComponent<ParticleSystem>());
        Kit.Set(effects, "_LvlUpParticleEffect", Kit.Obj("LvlUpParticle", w).AddComponent<ParticleSystem>());
        Kit.Set(effects, "_PlayerDeathParticleEffect", Kit.Obj("DeathParticle", hero.transform).AddComponent<ParticleSystem>());

        // Colour themes: four steps of every colour list.
        Kit.Set(colors, "_Spiral", spiralRenderer);
        Kit.Set(colors, "_PlayerTrailRenderer", trail);
        Kit.Set(colors, "_Circle", circle);
        Kit.Set(colors, "_FillingCircle", fillingCircle);
        Color[] theme = { new Color(0.2f, 0.1f, 0.3f), new Color(0.1f, 0.3f, 0.3f), new Color(0.3f, 0.1f, 0.1f), new Color(0.1f, 0.1f, 0.1f) };
        colors.PlaneColor = theme;
        colors.SpiralColor = theme;
        colors.PlayerColor = theme;
        colors.SkullColor = theme;
        colors.HatsColor = theme;
        colors.CircleColor = theme;
        colors.FillingCircleColor = theme;
        colors.ScoreGlowColor = theme;
        colors.TrailRendererGradient = new[] { new Gradient(), new Gradient(), new Gradient(), new Gradient() };

        // Hats: one slot per saved hat, each with a placeholder model that has a Renderer.
        HatsController hats = Kit.Add<HatsController>(Kit.Obj("HatsController", w));
        HatsDesigner[] hatSlots = new HatsDesigner[66];
        for (int i = 0; i < hatSlots.Length; i++)
        {
            GameObject hat = Kit.Obj("Hat" + i, Kit.Blanks);
            hat.AddComponent<MeshRenderer>();
            hatSlots[i] = new HatsDesigner { HatPrefab = hat, HatName = "Hat " + i, HatID = "hat_" + i };
        }
        Kit.Set(hats, "_Hats", hatSlots);
        Kit.Set(hats, "_SkullBone", world.SkullBone);
        Kit.Set(hats, "_AnimatingSkullBone", world.AnimatingSkullBone);

        // The character-motion sample with its hair spring collider.
        GameObject sample = Kit.Obj("UnityChan", w, new Vector3(0, -20, 0));
        sample.AddComponent<Animator>();
        Kit.Add<CharacterMotion>(sample);
        Kit.Add<UnityChan.SpringCollider>(Kit.Obj("HairCollider", sample.transform));
        return world;
    }

    static SphereCollider Trigger(GameObject go, float radius)
    {
        SphereCollider trigger = go.AddComponent<SphereCollider>();
        trigger.radius = radius;
        trigger.isTrigger = true;
        return trigger;
    }
}
