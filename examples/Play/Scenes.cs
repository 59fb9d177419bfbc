/*
 * Builds the game's assets and scenes in code. Register creates the shared ScriptableObject assets
 * and prefabs once, then adds one build entry per name in Names, paired with a builder method, so
 * each scene's build index is its position in Names. The three setting names share the Setting
 * builder, and the loading scene's builder adds nothing. Builders create GameObjects, add the
 * game's components, set their serialized fields by name through Wire and connect their
 * UnityEvents with lambdas, the way inspector wiring would. The static properties keep one
 * instance of each asset, which every builder and Program's show command read.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The engine's part: the assets and the scenes, built in code from the game's own components,
/// with the serialized fields and the inspector wiring that a scene holds.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The order must match EScenes, because LevelManager.LoadScene(EScenes) casts the enum to a
    /// build index; Register's builders array is indexed in parallel with this one.
    /// </summary>
    public static readonly string[] Names =
    {
        "01-Menu-Inicial", "02-Cenario-Silvestre", "03-Cenario-Rural", "04-Cenario-Domestico",
        "05-Minigame", "06-Vitoria", "07-Loading",
    };

    /// <summary>
    /// Set once by CreateAssets and read by every scene builder, so all scenes refer to the same
    /// GameState and stages.
    /// </summary>
    public static GameState GameState { get; private set; }
    public static Stage[] Stages { get; private set; }
    public static BoolVariableSO FirstTimePlaying { get; private set; }
    public static BoolVariableSO FirstTimeSetting { get; private set; }
    public static FloatVariableSO OrganLife { get; private set; }
    public static GameEvent MinigameOver { get; private set; }
    /// <summary>
    /// Prefab templates by name; the SpawnManager lanes and the minigame's cannon take theirs from
    /// here.
    /// </summary>
    public static Dictionary<string, GameObject> Prefabs { get; private set; }

    /// <summary>Creates the assets, then the build list in the order of EScenes.</summary>
    public static void Register()
    {
        // Assets come first because the builders read GameState, Stages, Prefabs and the variable
        // assets.
        CreateAssets();
        // One builder per entry in Names, in the same order. The last is an empty action, so the
        // loading scene gets no objects, and the array must be at least as long as Names for the
        // loop to index it.
        var builders = new Action[] { Menu, Setting, Setting, Setting, Minigame, Victory, () => { } };
        for (int i = 0; i < Names.Length; i++) SceneManager.AddToBuild(Names[i], builders[i]);
    }

    static void CreateAssets()
    {
        // Stages are built from last to first so each nextStage can refer to one already made.
        // Stage 2 gets null, stage 1 gets Stages[2] and stage 0 gets Stages[1].
        Stages = new Stage[3];
        // Row i holds stage i's bloodToSmall, bloodToMedium and bloodToBig values, so stage 0 uses
        // 30, 50 and 100, and later stages need less.
        float[,] blood = { { 30, 50, 100 }, { 25, 40, 80 }, { 20, 35, 70 } };
        for (int i = 2; i >= 0; i--)
        {
            // Size grows 0.3 per stage on x and y: stage 0 is 1, stage 1 is 1.3 and stage 2 is
            // 1.6. Asset names count from 1 while ids count from 0, and each stage gets two
            // cutscene sprites.
            Stage stage = Asset<Stage>("Estagio" + (i + 1), ("id", i), ("size", new Vector3(1 + 0.3f * i, 1 + 0.3f * i, 1)),
                ("bloodToSmall", blood[i, 0]), ("bloodToMedium", blood[i, 1]), ("bloodToBig", blood[i, 2]),
                ("controller", new RuntimeAnimatorController { name = "Estagio" + (i + 1) }),
                ("cutsceneImage", Sprites("Cutscene" + (i + 1), 2)), ("nextStage", i < 2 ? Stages[i + 1] : null));
            Stages[i] = stage;
        }
        // The game starts on stage 0 as both current and initial stage. The music and sounds flags
        // are separate assets that Menu's listeners reach through these GameState fields.
        GameState = Asset<GameState>("GameState", ("currentStage", Stages[0]), ("initialStage", Stages[0]),
            ("music", Asset<BoolVariableSO>("Musica", ("_value", true))), ("sounds", Asset<BoolVariableSO>("Sons", ("_value", true))));
        FirstTimePlaying = Asset<BoolVariableSO>("FirstTimePlaying", ("_value", true));
        FirstTimeSetting = Asset<BoolVariableSO>("PrimeiraVezNoCenario", ("_value", true));
        // Organ life starts at 3 with a range of 0 to 3; the minigame adds 3 on start and ends the
        // game from its minimum event.
        OrganLife = Asset<FloatVariableSO>("VidaOrgao", ("_value", 3f), ("minMax", new Vector2(0, 3)));
        MinigameOver = Asset<GameEvent>("FimDoMinigame");
        // The walker sorting orders layer Capivara in front at 2 and LoboGuara behind at -2, with
        // the others at 0.
        Prefabs = new Dictionary<string, GameObject>
        {
            ["Capivara"] = Walker<Capivara>("Capivara", 2), ["Mico"] = Walker<Mico>("Mico", 0),
            ["Tamandua"] = Walker<Tamandua>("Tamandua", 0), ["LoboGuara"] = Walker<LoboGuara>("LoboGuara", -2),
            ["Humano"] = Walker<Human>("Humano", 0), ["HumanoProtegido"] = Walker<Human>("HumanoProtegido", 0),
            ["Bala"] = Engine.Prefab("Bala", go =>
            {
                go.AddComponent<Bullet>();
                Box(go, 0.3f, 0.3f, true);
            }),
        };
        // Humano and HumanoProtegido come from the same Walker<Human> template; only IsProtected,
        // set on the template after it is built, tells them apart.
        Prefabs["HumanoProtegido"].GetComponent<Human>().IsProtected = true;
    }

    /// <summary>
    /// The asset is created, named, then has its serialized fields set by name in the order given.
    /// </summary>
    static T Asset<T>(string name, params (string field, object value)[] fields) where T : ScriptableObject
    {
        T asset = ScriptableObject.CreateInstance<T>();
        asset.name = name;
        Wire(asset, fields);
        return asset;
    }

    /// <summary>
    /// Builds sprites that carry only a name, numbered from 1: Sprites("Cutscene1", 2) gives
    /// Cutscene1-1 and Cutscene1-2.
    /// </summary>
    static Sprite[] Sprites(string name, int count)
    {
        var sprites = new Sprite[count];
        for (int i = 0; i < count; i++) sprites[i] = new Sprite { name = name + "-" + (i + 1) };
        return sprites;
    }

    static void Wire(object target, params (string field, object value)[] fields)
    {
        // Fields are set in the order listed, each by its field name on the target object.
        foreach (var (field, value) in fields) Inspector.Set(target, field, value);
    }

    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0)
    {
        var go = new GameObject(name);
        // worldPositionStays is false, so x and y are local to the parent; with no parent they are
        // world coordinates.
        go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static T Add<T>(GameObject go, params (string field, object value)[] fields) where T : Component
    {
        T component = go.AddComponent<T>();
        Wire(component, fields);
        return component;
    }

    /// <summary>
    /// Reads the component's field named "events", where these components keep their grouped
    /// UnityEvents.
    /// </summary>
    static T Events<T>(object component) => Inspector.Get<T>(component, "events");

    static UnityEngine.Events.UnityEvent Event(object component, string field) => Inspector.Get<UnityEngine.Events.UnityEvent>(component, field);

    static MonobehaviorEvents.Events OnStart(GameObject go)
    {
        // onStart is switched on so the returned events' onStart fires; callers add their own
        // listeners to it.
        MonobehaviorEvents events = Add<MonobehaviorEvents>(go, ("onStart", true));
        return Events<MonobehaviorEvents.Events>(events);
    }

    static Camera MainCamera()
    {
        GameObject go = Make("Main Camera", null, 0, 0);
        // The MainCamera tag makes Camera.main find this camera, which Program's Touch needs.
        go.tag = "MainCamera";
        // At z -10 the camera sits in front of the objects built at z 0.
        go.transform.position = new Vector3(0, 0, -10);
        return go.AddComponent<Camera>();
    }

    static CanvasGroup Panel(string name, Transform parent, bool visible)
    {
        CanvasGroup group = Add<CanvasGroup>(Make(name, parent));
        // Hidden panels have alpha 0 and neither take input nor block raycasts; Program's show
        // counts a panel as shown when its alpha is above 0.
        group.alpha = visible ? 1 : 0;
        group.interactable = group.blocksRaycasts = visible;
        return group;
    }

    static Image[] Images(string name, Transform parent, int count, bool animated)
    {
        var images = new Image[count];
        for (int i = 0; i < count; i++)
        {
            // Names are numbered from 1, so Images("Gota", t, 5, true) makes Gota1 to Gota5, each
            // with its own Animator.
            images[i] = Add<Image>(Make(name + (i + 1), parent));
            if (animated) images[i].gameObject.AddComponent<Animator>();
        }
        return images;
    }

    static BoxCollider2D Box(GameObject go, float width, float height, bool trigger, float x = 0, float y = 0)
    {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.offset = new Vector2(x, y);
        box.isTrigger = trigger;
        return box;
    }

    static TextMeshProUGUI Label(string name, Transform parent) => Add<TextMeshProUGUI>(Make(name, parent));

    static void Menu()
    {
        MainCamera();
        // Objects built only in the menu scene: the level, persistence, sound and sign-in
        // managers.
        Add<LevelManager>(Make("LevelManager"), ("gameState", GameState));
        Make("PersistenceManager").AddComponent<PersistenceManager>();
        GameObject sound = Make("SoundManager");
        AudioSource musicSource = Make("Musica", sound.transform).AddComponent<AudioSource>();
        AudioSource sfxSource = Make("Efeitos", sound.transform).AddComponent<AudioSource>();
        Add<SoundManager>(sound, ("musicSource", musicSource), ("sfxSource", sfxSource));
        sound.AddComponent<DontDestroyOnLoad>();
        var audioSwitches = new List<BoolVariableListener.Listener>();
        // Each pass links one GameState flag to one AudioSource. source is a new variable on every
        // iteration, so each lambda keeps its own AudioSource.
        foreach (var (variable, source) in new[] { ("music", musicSource), ("sounds", sfxSource) })
        {
            var listener = Inspector.New<BoolVariableListener.Listener>();
            listener.Event = Inspector.Get<BoolVariableSO>(GameState, variable);
            // The response sets the source's enabled state to the flag's value, which Program's
            // Off reports as "(off)".
            listener.Response.AddListener(on => source.enabled = on);
            audioSwitches.Add(listener);
        }
        Add<BoolVariableListener>(sound, ("onStart", true), ("listeners", audioSwitches));
        Make("PlayGamesManager").AddComponent<PlayGamesManager>();

        Transform canvas = Make("Canvas").transform;
        CanvasGroup menu = Panel("MenuInicial", canvas, true);
        menu.gameObject.AddComponent<MenuInicialHUD>();
        CanvasGroup credits = Panel("Creditos", canvas, false);
        credits.gameObject.AddComponent<CreditosHUD>();
        CanvasGroup settings = Panel("Ajustes", canvas, false);
        Slider music = Add<Slider>(Make("VolumeMusica", settings.transform));
        Slider sfx = Add<Slider>(Make("VolumeEfeitos", settings.transform));
        // Both volume sliders start at 1.
        music.value = sfx.value = 1;
        Add<AjustesHUD>(settings.gameObject, ("musicVolumeSlider", music), ("sfxVolumeSlider", sfx),
            ("qualities", Add<Dropdown>(Make("Qualidade", settings.transform))));
        // Each toggle's onValueChanged calls the matching GameState method, and its
        // ToggleUIActions gets two child images for the on and off marks.
        foreach (var (name, toggled) in new (string, UnityEngine.Events.UnityAction<bool>)[] { ("SomMusica", GameState.ToggleMusic), ("SomEfeitos", GameState.ToggleSounds) })
        {
            GameObject toggle = Make(name, settings.transform);
            toggle.AddComponent<Toggle>().onValueChanged.AddListener(toggled);
            Add<ToggleUIActions>(toggle, ("checkMarkOn", Add<Image>(Make("Ligado", toggle.transform))),
                ("checkMarkOff", Add<Image>(Make("Desligado", toggle.transform))));
        }
        // UIManager gets the three panels in this order: menu, credits, settings.
        Add<UIManager>(Make("UIManager"), ("panels", new List<CanvasGroup> { menu, credits, settings }));

        GameObject connect = Make("ConectarGooglePlay", canvas);
        Add<ConnectButtonGooglePlay>(connect, ("textButton", Label("TextoConectar", connect.transform)));
        connect.AddComponent<UIActions>();
        Make("BtnMinigame", canvas).AddComponent<UIActions>();
        GameObject scenarios = Make("Cenarios", canvas);
        // CenarioHUD gets one image per setting, Cenario1 to Cenario3.
        Add<CenarioHUD>(scenarios, ("gameState", GameState),
            ("imgScenarios", new List<Image>(Images("Cenario", scenarios.transform, 3, false))));
    }

    static void Setting()
    {
        // Shared by the three setting scenes, so each builds the same player, HUD, grounds and
        // spawner.
        Camera camera = MainCamera();
        // Lane heights from lowest to highest: close -2.5, middle -1, far 0.5. The SpawnManager
        // and the ground triggers both use these values.
        const float close = -2.5f, middle = -1f, far = 0.5f;

        // The player, the puller and the arrow all start at y -4.
        GameObject player = Make("Jogador", null, 0, -4);
        player.tag = "Player";
        SpriteRenderer sprite = player.AddComponent<SpriteRenderer>();
        BoxCollider2D box = player.AddComponent<BoxCollider2D>();
        Rigidbody2D body = player.AddComponent<Rigidbody2D>();
        // A kinematic body is moved only by code and not pushed by physics.
        body.isKinematic = true;
        body.mass = 1000;
        player.AddComponent<Animator>();
        GameObject puller = Make("Puxador", null, 0, -4);
        PullAndRelease pull = Add<PullAndRelease>(player, ("boxCollider2D", box), ("puller", puller));
        GrabController grab = Add<GrabController>(player, ("gameState", GameState), ("boxCollider2D", box),
            ("rigidbody2D", body), ("spriteRenderer", sprite));
        InfectionController infection = player.AddComponent<InfectionController>();
        EvolutionSystem evolution = Add<EvolutionSystem>(player, ("gameState", GameState), ("InitialStage", Stages[0]));
        ShrinkOverTime shrink = Add<ShrinkOverTime>(player, ("pullAndRelease", pull));
        DebugController log = player.AddComponent<DebugController>();

        GameObject arrow = Make("Seta", null, 0, -4);
        GameObject start = Make("Inicio", arrow.transform), end = Make("Fim", arrow.transform);
        GameObject shaft = Make("Meio", arrow.transform);
        Make("Haste", shaft.transform);
        Add<Arrow>(arrow, ("pullAndRelease", pull), ("start", start), ("middle", shaft), ("end", end));
        // The arrow stays inactive until PullAndRelease raises OnPrepareThrow.
        arrow.SetActive(false);

        CameraController zoom = Add<CameraController>(camera.gameObject, ("target", player.transform), ("offset", new Vector2(0, 1)));

        Transform canvas = Make("Canvas").transform;
        GameObject bloodHud = Panel("BloodHUD", canvas, true).gameObject;
        // BloodHUD gets five animated drop images.
        Add<BloodHUD>(bloodHud, ("emacias", Images("Gota", bloodHud.transform, 5, true)));
        GameObject stagesHud = Panel("StagesHUD", canvas, true).gameObject;
        Add<StagesHUD>(stagesHud, ("imgStages", Images("Estagio", stagesHud.transform, 3, false)));
        GameObject cutsceneHud = Panel("CutsceneHUD", canvas, false).gameObject;
        CutsceneHUD cutscene = Add<CutsceneHUD>(cutsceneHud, ("gameState", GameState),
            ("image", Add<Image>(Make("Imagem", cutsceneHud.transform))), ("lastCutscene", Sprites("CutsceneFinal", 1)));
        GameObject scoreHud = Panel("ScoreHUD", canvas, true).gameObject;
        TextMeshProUGUI points = Label("Pontos", scoreHud.transform);
        // GameState is passed as the scorable source whose score ScoreHUD displays.
        Add<ScoreHUD>(scoreHud, ("score", points), ("IscorableComp", GameState));
        TransformController floatingPoints = Add<TransformController>(points.gameObject, ("speed", 1f));
        Make("BtnPausa", canvas).AddComponent<TimeController>();

        GameObject popUpPanel = Panel("PopUpTutorial", canvas, false).gameObject;
        // The settings use FirstTimeSetting for this pop-up, while the minigame instructions use
        // FirstTimePlaying.
        PopUpTutorialHUD popUp = Add<PopUpTutorialHUD>(popUpPanel, ("firstTimePlaying", FirstTimeSetting));
        DelayedEvent hidePopUp = Add<DelayedEvent>(popUpPanel, ("delay", 3f));
        // When the check finds a first visit, the pop-up shows and its 3-second DelayedEvent
        // starts.
        Event(popUp, "responseOnTrue").AddListener(() =>
        {
            popUp.EnableHUD();
            hidePopUp.StartTimer();
        });
        // After the delay the pop-up hides and FirstTimeSetting turns false, so a later check
        // finds it false.
        Event(hidePopUp, "response").AddListener(() =>
        {
            popUp.DisableHUD();
            FirstTimeSetting.Value = false;
        });
        // CheckFirstPlaying runs through the panel's onStart event, starting the chain above.
        OnStart(popUpPanel).onStart.AddListener(popUp.CheckFirstPlaying);

        AnimationController animation = player.AddComponent<AnimationController>();
        GameObject blood = Make("Sangue", player.transform);
        blood.AddComponent<ParticleSystem>();
        Add<CFX_AutoDestructShuriken>(blood, ("OnlyDeactivate", true));
        Add<CFX_AutoRotate>(blood, ("rotation", new Vector3(0, 0, 180)));
        // The blood particles start inactive until OnStartGettingBlood; OnlyDeactivate is set on
        // their auto-destruct.
        blood.SetActive(false);
        Events<EvolutionSystem.Events>(evolution).OnStartGettingBlood.AddListener(() => blood.SetActive(true));

        Events<PullAndRelease.Events>(pull).OnPrepareThrow.AddListener(() => arrow.SetActive(true));
        // A throw marks the grab controller as thrown and hides the arrow again.
        Events<PullAndRelease.Events>(pull).OnThrow.AddListener(() =>
        {
            grab.WasThrowed = true;
            arrow.SetActive(false);
        });
        GrabController.Events grabEvents = Events<GrabController.Events>(grab);
        // A grab adds 10 points, zooms on the target for 3, floats the score label up for 0.5 and
        // sets the Agarrado animator bool. A grab followed by a floor hit nets 5 points.
        grabEvents.OnGrab.AddListener(() =>
        {
            GameState.AddToScore(10);
            zoom.StartZoomTargetDuringTime(3);
            floatingPoints.MoveUpDuringTime(0.5f);
            animation.SetBoolOn("Agarrado");
        });
        grabEvents.OnUnGrab.AddListener(() => animation.SetBoolOff("Agarrado"));
        grabEvents.OnHitFloor.AddListener(() => GameState.RemoveFromScore(5));
        // On reset, the released flags of the pull and the shrink are cleared.
        grabEvents.OnReset.AddListener(() =>
        {
            pull.Realeased = false;
            shrink.PlayerReleased = false;
        });
        // The end of an evolution cycle plays the last cutscene.
        Events<EvolutionSystem.Events>(evolution).endedCicle.AddListener(cutscene.PlayLastCutscene);
        Events<InfectionController.Events>(infection).OnInfected.AddListener(() => log.Log("Jogador infectado"));
        Events<InfectionController.Events>(infection).OnInfectHuman.AddListener(() => log.Log("Humano infectado"));

        foreach (var (tag, y) in new[] { ("Ground/Close", close), ("Ground/Middle", middle), ("Ground/Far", far) })
        {
            // "Ground/Close" becomes object ChaoClose at y -3, half a unit below its lane. Each
            // ground is a 40-wide trigger.
            GameObject ground = Make(tag.Replace("Ground/", "Chao"), null, 0, y - 0.5f);
            ground.tag = tag;
            Box(ground, 40, 0.4f, true);
        }
        GameObject bounds = Make("Limites");
        // The bounds are one object with three trigger boxes: walls at x -11 and 11, and a floor
        // at y -8, each 2 units thick and 40 long.
        foreach (var (x, y, w, h) in new[] { (-11f, 0f, 2f, 40f), (11f, 0f, 2f, 40f), (0f, -8f, 40f, 2f) })
            Box(bounds, w, h, true, x, y);
        // TriggerResetPlayerEventOnTriggerEnter acts on the trigger boxes above.
        bounds.AddComponent<TriggerResetPlayerEventOnTriggerEnter>();

        GameObject capivara = Prefabs["Capivara"], mico = Prefabs["Mico"];
        GameObject[] humans = { Prefabs["Humano"], Prefabs["HumanoProtegido"] };
        // Each lane gets 1 to 2 animals, with a 50 chance value for humans and 1 to 2 humans per
        // lane. The animal lanes differ (Capivara and Mico close, Tamandua and Capivara middle,
        // LoboGuara and Mico far), while every human lane draws from both human prefabs.
        Add<SpawnManager>(Make("SpawnManager"), ("closeLaneY", close), ("middleLaneY", middle), ("farLaneY", far),
            ("minAnimalsPerLane", 1), ("maxAnimalsPerLane", 2), ("chanceToSpawnHuman", 50f),
            ("minHumansPerLane", 1), ("maxHumansPerLane", 2),
            ("animalCloseLane", Lane(capivara, mico)), ("animalMiddleLane", Lane(Prefabs["Tamandua"], capivara)),
            ("animalFarLane", Lane(Prefabs["LoboGuara"], mico)), ("humanCloseLane", Lane(humans)), ("humanMiddleLane", Lane(humans)),
            ("humanFarLane", Lane(humans)));
    }

    static LaneInfo Lane(params GameObject[] prefabs) => new LaneInfo { prefabs = prefabs };

    /// <summary>A walker prefab: AI, its Grabbable, an AI-tagged trigger and a child sprite.</summary>
    static GameObject Walker<T>(string name, int sortingOrder) where T : Grabbable => Engine.Prefab(name, go =>
    {
        // The "AI" tag is on the root, which also holds the trigger.
        go.tag = "AI";
        GameObject sprite = Make("Sprite", go.transform);
        SpriteRenderer renderer = sprite.AddComponent<SpriteRenderer>();
        // The sprite sits on a child in the "AI" sorting layer, with the order passed to Walker.
        renderer.sortingLayerID = SortingLayer.NameToID("AI");
        renderer.sortingOrder = sortingOrder;
        sprite.AddComponent<Animator>();
        // The AI gets maxRightDistance 8 and maxLeftDistance -8.
        Add<AI>(go, ("maxRightDistance", 8f), ("maxLeftDistance", -8f));
        go.AddComponent<T>();
        // The 1.5 by 1.5 trigger is raised 0.5 above the walker's position.
        Box(go, 1.5f, 1.5f, true, 0, 0.5f);
    });

    static void Minigame()
    {
        MainCamera();
        Make("MinigameController").AddComponent<MinigameController>();
        GameObject bullet = Prefabs["Bala"];
        GameObject cannon = Make("Canhao", null, 0, -4);
        GameObject barrel = Make("Cano", cannon.transform);
        GameObject firePoint = Make("PontoDeTiro", barrel.transform, 0, 1);
        // The pooler and the shooter are both given the same bullet prefab.
        Add<ObjectPooler>(cannon, ("prefab", bullet));
        // The barrel is a child of the cannon and the fire point sits 1 unit along it; its
        // rotation is limited to -80 to 80 degrees.
        Add<ShootComponent>(cannon, ("bulletPrefab", bullet), ("firePoint", firePoint.transform),
            ("cannonCenter", cannon.transform), ("cannon", barrel.transform), ("maxRotationAngle", 80f), ("minRotationAngle", -80f));

        GameObject organ = Make("Orgao", null, 0, -2);
        Box(organ, 2, 1, true);
        DebugController log = organ.AddComponent<DebugController>();
        MoveTransform mask = Make("Mascara", organ.transform).AddComponent<MoveTransform>();
        // Each organ hit logs, lowers OrganLife and moves the mask up by 0.5.
        Event(organ.AddComponent<Organ>(), "OnTakeHit").AddListener(() =>
        {
            log.Log("Orgao atingido");
            OrganLife.Decrease();
            mask.AddY(0.5f);
        });
        GameObject enemy = Make("Inimigo", null, 0, 4);
        enemy.tag = "Enemy";
        enemy.AddComponent<Enemy>();
        Box(enemy, 1, 1, false);
        enemy.AddComponent<Rigidbody2D>().isKinematic = true;
        // The enemy starts at y 4 with speed 2, minY -5 and maxY 4.
        Add<MoveDownAndRepeat>(enemy, ("speed", 2f), ("minY", -5f), ("maxY", 4f));

        Transform canvas = Make("Canvas").transform;
        CanvasGroup panel = Panel("Instrucoes", canvas, false);
        GameObject hud = Make("InstrucoesHUD", panel.transform);
        var pages = new List<GameObject>();
        // Pages Pagina1 to Pagina3 are made, and only the first starts active.
        for (int i = 1; i <= 3; i++)
        {
            pages.Add(Make("Pagina" + i, hud.transform));
            pages[i - 1].SetActive(i == 1);
        }
        hud.AddComponent<UIActions>();
        Add<InstructionMinigameHUD>(hud, ("firstTimePlaying", FirstTimePlaying), ("instructionList", pages),
            ("btnNext", Make("BtnProximo", hud.transform)), ("btnPrevious", Make("BtnAnterior", hud.transform)),
            ("btnBack", Make("BtnVoltar", hud.transform)));
        Add<UIManager>(Make("UIManager"), ("panels", new List<CanvasGroup> { panel }));

        HUDController gameOver = Add<HUDController>(Panel("FimDeJogo", canvas, false).gameObject);
        // The MinigameOver event shows the game-over panel and marks the minigame finished.
        var over = Inspector.New<GameEventListener.Listener>();
        over.Event = MinigameOver;
        over.Response.AddListener(() =>
        {
            gameOver.Enable();
            Controller<MinigameController>.Instance.IsGameFinished = true;
        });
        Add<GameEventListener>(gameOver.gameObject, ("listeners", new List<GameEventListener.Listener> { over }));

        GameObject life = Make("Vida", canvas);
        TextController lifeText = Add<TextController>(life);
        var lifeListener = Inspector.New<FloatVariableListener.Listener>();
        lifeListener.Event = OrganLife;
        lifeListener.OnChangeEvent.AddListener(lifeText.SetText);
        // Reaching OrganLife's minimum raises MinigameOver, which runs the listener above.
        lifeListener.OnHitMinEvent.AddListener(v => MinigameOver.Raise());
        Add<FloatVariableListener>(life, ("listeners", new List<FloatVariableListener.Listener> { lifeListener }));
        // On start, OrganLife gets 3 added and the text is refreshed, and the finished flag is
        // cleared for a new round.
        OnStart(life).onStart.AddListener(() =>
        {
            OrganLife.Add(3);
            lifeText.SetText(OrganLife.Value);
            Controller<MinigameController>.Instance.IsGameFinished = false;
        });
    }

    static void Victory()
    {
        MainCamera();
        GameObject victory = Make("Vitoria");
        // VictoryHUD reads GameState for its final score and record labels.
        Add<VictoryHUD>(victory, ("gameState", GameState), ("txtFinalScore", Label("PontuacaoFinal", victory.transform)),
            ("txtHighScore", Label("Recorde", victory.transform)));
        Make("BtnMenu", victory.transform).AddComponent<ButtonAction>();
        GameObject fireworks = Make("Fogos", null, 0, -3);
        // The fireworks start at y -3 with a particle duration of 2 and move along the up axis at
        // speed 2.
        fireworks.AddComponent<ParticleSystem>().duration = 2;
        fireworks.AddComponent<CFX_AutoDestructShuriken>();
        Add<CFX_Demo_Translate>(fireworks, ("speed", 2f), ("axis", Vector3.up), ("rotation", Vector3.zero));
        // The star starts at x 3, with the Vitoria object as its rotation center.
        Add<CFX_Demo_RotateCamera>(Make("Estrela", null, 3, 0), ("rotationCenter", victory.transform));
    }
}
