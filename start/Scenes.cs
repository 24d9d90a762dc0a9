// The host's part of the scenes: builds each scene in code from the real classes of src/, as Unity would
// load it, wired to every field that the scripts read. The art and the sounds are blank placeholders.
using System.Linq;
using CacingBesarAlaska;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds scenes by name for Engine. Each builder creates the objects of one scene and sets every
/// component field its scripts read.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Sound names given to AudioManager in every scene that calls Sounds. PlaySfx plays nothing
    /// for a name that is not in this list.
    /// </summary>
    private static readonly string[] sounds = { "Bubble", "Lightning", "Punch", "Get Extra Item", "Explosion Hit", "Explosion Strike", "Bite", "Scream Man", "Scream Woman" };

    /// <summary>
    /// This must run before any scene is loaded by name. Transition only needs its manager object,
    /// so it is registered with an inline lambda.
    /// </summary>
    public static void Register()
    {
        Engine.Register("Information", Information);
        Engine.Register("Main Menu", MainMenu);
        Engine.Register("Transition", () => Add<TransitionManager>("Transition Manager"));
        Engine.Register("Main Game", MainGame);
        Engine.Register("Upgrade Menu", UpgradeMenu);
        Engine.Register("Basics", BasicsDemo);
    }

    /// <summary>
    /// SetParent with false keeps the local position, so x and y are relative to the parent, or
    /// world values when parent is null. Passing active false creates the object already inactive.
    /// </summary>
    private static GameObject Object(string name, Transform parent = null, float x = 0, float y = 0, bool active = true)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.SetParent(parent, false);
        gameObject.transform.localPosition = new Vector3(x, y, 0);
        gameObject.SetActive(active);
        return gameObject;
    }

    /// <summary>
    /// Adds exactly one component of type T to a new object created by Object. T must have a
    /// parameterless constructor.
    /// </summary>
    private static T Add<T>(string name, Transform parent = null, float x = 0, float y = 0, bool active = true) where T : Component, new() =>
        Object(name, parent, x, y, active).AddComponent<T>();

    /// <summary>
    /// Each button gets an EventTriggerButton next to its Button. Program.Press finds a button by
    /// its object name and only accepts objects that have a Button.
    /// </summary>
    private static Button Button(string name, Transform parent)
    {
        Button button = Add<Button>(name, parent);
        button.gameObject.AddComponent<EventTriggerButton>();
        return button;
    }

    /// <summary>
    /// The text defaults to empty. Program.Show prints it, with line breaks turned into spaces.
    /// </summary>
    private static Text Text(string name, Transform parent, string text = "")
    {
        Text label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    /// <summary>
    /// Creates count sprites that carry only a name. For example, Art("Smoke", 7) gives sprites
    /// named "Smoke 0" to "Smoke 6".
    /// </summary>
    private static Sprite[] Art(string name, int count) => Enumerable.Range(0, count).Select(i => new Sprite { name = name + " " + i }).ToArray();

    /// <summary>
    /// Each event calls the named function at its time. For example, Hatch is 1.5 long and calls
    /// Birth at 1 and EndHatch at 1.5.
    /// </summary>
    private static AnimationClip Clip(string name, float length, params (float time, string functionName)[] events)
    {
        AnimationClip clip = new AnimationClip { name = name, length = length };
        clip.events.AddRange(events.Select(e => new AnimationEvent { time = e.time, functionName = e.functionName }));
        return clip;
    }

    /// <summary>
    /// The tag is set on the object itself. The box is 50 deep on z, so boxes laid out at z 0
    /// overlap based on x and y alone.
    /// </summary>
    private static BoxCollider Box(GameObject gameObject, float width, float height, string tag = "Untagged")
    {
        gameObject.tag = tag;
        BoxCollider box = gameObject.AddComponent<BoxCollider>();
        box.size = new Vector3(width, height, 50);
        return box;
    }

    /// <summary>
    /// Creates one AudioManager with an AudioSource on the same object, and one Sfx with a named
    /// clip for each entry in sounds.
    /// </summary>
    private static void Sounds()
    {
        AudioManager audioManager = Add<AudioManager>("Audio Manager");
        audioManager.gameObject.AddComponent<AudioSource>();
        audioManager.sfx = sounds.Select(s => new Sfx { name = s, clip = new AudioClip { name = s } }).ToArray();
    }

    /// <summary>
    /// This is the scene Program loads when it gets no argument. It holds the sounds, an
    /// information view with one text and one button, and the manager that holds the view.
    /// </summary>
    private static void Information()
    {
        Sounds();
        InformationView view = Add<InformationView>("Information View");
        Text("informationTxt", view.transform, "This game records audio, writes storage and reads your location");
        view.maenlahBtn = Button("maenlahBtn", view.transform);
        Add<InformationManager>("Information Manager").informationView = view;
    }

    /// <summary>
    /// Persistence is added so that Persistence.Instance finds an object in this scene. The view
    /// has three panels: the main buttons, the credits and the reset prompt. Each panel holds the
    /// buttons its view fields name.
    /// </summary>
    private static void MainMenu()
    {
        Sounds();
        Add<Persistence>("Persistence");
        Add<ZaprIntegration>("Zapr Integration");
        MainMenuView view = Add<MainMenuView>("Main Menu View");
        view.mainGmb = Object("mainGmb", view.transform);
        view.creditGmb = Object("creditGmb", view.transform);
        view.ulangDataGmb = Object("ulangDataGmb", view.transform);
        // main is the parent of the six main-panel buttons, so those buttons are active only while
        // mainGmb is active.
        Transform main = view.mainGmb.transform;
        view.mainkanBtn = Button("mainkanBtn", main);
        view.keluarBtn = Button("keluarBtn", main);
        view.facebookBtn = Button("facebookBtn", main);
        view.rateBtn = Button("rateBtn", main);
        view.creditBtn = Button("creditBtn", main);
        view.ulangDataBtn = Button("ulangDataBtn", main);
        Text("creditTxt", view.creditGmb.transform, "Credits");
        view.backCreditBtn = Button("backCreditBtn", view.creditGmb.transform);
        Text("ulangDataTxt", view.ulangDataGmb.transform, "Reset all data?");
        view.ulangDataIyaBtn = Button("ulangDataIyaBtn", view.ulangDataGmb.transform);
        view.ulangDataKagaBtn = Button("ulangDataKagaBtn", view.ulangDataGmb.transform);
        Add<MainMenuManager>("Main Menu Manager").mainMenuView = view;
    }

    /// <summary>
    /// AddFishAd is placed here so AddFishAd.Instance can find it. Each of the three upgrades has a
    /// button with its price text as a child, a max object and a bar transform.
    /// </summary>
    private static void UpgradeMenu()
    {
        Sounds();
        Add<AddFishAd>("Add Fish Ad");
        UpgradeMenuView view = Add<UpgradeMenuView>("Upgrade Menu View");
        Transform t = view.transform;
        view.fishesTxt = Text("fishesTxt", t);
        view.topScoreTxt = Text("topScoreTxt", t);
        view.healthBtn = Button("healthBtn", t);
        view.speedBtn = Button("speedBtn", t);
        view.hungryBtn = Button("hungryBtn", t);
        view.healthPriceTxt = Text("healthPriceTxt", view.healthBtn.transform);
        view.speedPriceTxt = Text("speedPriceTxt", view.speedBtn.transform);
        view.hungryPriceTxt = Text("hungryPriceTxt", view.hungryBtn.transform);
        view.healthMaxGmb = Object("healthMaxGmb", t);
        view.speedMaxGmb = Object("speedMaxGmb", t);
        view.hungryMaxGmb = Object("hungryMaxGmb", t);
        view.barHealthTrans = Object("barHealthTrans", t).transform;
        view.barSpeedTrans = Object("barSpeedTrans", t).transform;
        view.barHungryTrans = Object("barHungryTrans", t).transform;
        view.mainkanBtn = Button("mainkanBtn", t);
        view.balikBtn = Button("balikBtn", t);
        view.tambahIkanBtn = Button("tambahIkanBtn", t);
        Add<UpgradeMenuManager>("Upgrade Menu Manager").upgradeMenuView = view;
    }

    /// <summary>
    /// A small scene with two empty objects at x -2 and x 2, wired to the Basics script's two cube
    /// fields.
    /// </summary>
    private static void BasicsDemo()
    {
        Basics basics = Add<Basics>("Basics");
        basics.cubeA = Object("Cube A", null, -2).transform;
        basics.cubeB = Object("Cube B", null, 2).transform;
    }

    /// <summary>
    /// Builds the main game scene in this order: sounds and shared managers, camera, joystick and
    /// effect pools, then the egg and worm, the spawned things and their spawner, and finally the
    /// in-game menu.
    /// </summary>
    private static void MainGame()
    {
        Sounds();
        Add<UpdateManager>("Update Manager");
        Add<TransitionAd>("Transition Ad");

        // The rig follows the head; the camera under it shakes.
        Transform cam = Object("Camera Rig").transform;
        // The rig sits 10 back on z and 0.5 up. The camera is created at the rig's origin, so
        // EarthquakeManager records a local position of zero in Awake and shakes around it.
        cam.localPosition = new Vector3(0, 0.5f, -10);
        Add<EarthquakeManager>("Camera", cam);
        Add<Analog>("Analog");

        Transform sand = Add<Sand>("Sand", null, 0, -0.5f).transform;
        // Six inactive particle objects are created as children of Sand.
        for (int i = 0; i < 6; i++) Add<ParticleSystem>("Sand Particle", sand, active: false);
        Transform blood = Add<Blood>("Blood").transform;
        // Blood builds its pool from its children in Start, so its twelve particles must already
        // be its children. They start inactive, which bloodSpread treats as free.
        for (int i = 0; i < 12; i++) Add<ParticleSystem>("Blood Particle", blood, active: false);
        // Each pool clones its prefab 20 times in Start. Explosion2 gets a prefab of its own
        // rather than sharing one with Explosion.
        Add<Explosion>("Explosion").explosionPrefab = ExplosionPrefab("Explosion Prefab");
        Add<Explosion2>("Explosion2").explosionPrefab = ExplosionPrefab("Explosion2 Prefab");

        // The egg sits at y -2.5, the same height at which the worm's head is created.
        EggView egg = Add<EggView>("Egg", null, 0, -2.5f);
        egg.gameObject.AddComponent<SpriteRenderer>();
        // The Hatch clip is 1.5 long: Birth fires at 1 and EndHatch fires at the end, at 1.5.
        egg.gameObject.AddComponent<Animator>().clips.Add(Clip("Hatch", 1.5f, (1f, "Birth"), (1.5f, "EndHatch")));
        Worm(egg, cam);

        // Fish, Tank and TankBullet each hold the prefab they instantiate from.
        Add<Fish>("Fish").fishPrefab = FishPrefab();
        Add<Tank>("Tank").tankPrefab = TankPrefab();
        Add<TankBullet>("Tank Bullet").tankBulletPrefab = TankBulletPrefab();
        // The jellyfish hides itself in its Start, before the first spawn calls it up.
        KingJellyfish kingJellyfish = KingJellyfish();
        ExtraItem extraItem = ExtraItem();
        // SpawnManager is created after the jellyfish and the extra item it calls Init on. It sits
        // at x 0, so stretch 0 is centred on x 0.
        SpawnManager spawnManager = Add<SpawnManager>("Spawn Manager");
        spawnManager.kingJellyfish = kingJellyfish;
        spawnManager.extraItem = extraItem;

        // The in-game menu is built last.
        GameMenu();
    }

    /// <summary>
    /// Makes a prefab for one explosion pool, with seven sprites that carry only a name.
    /// </summary>
    private static Transform ExplosionPrefab(string name)
    {
        GameObject prefab = Engine.Prefab(name);
        prefab.AddComponent<SpriteRenderer>();
        prefab.AddComponent<ExplosionPrefab>().explosionSpr = Art("Explosion", 7);
        return prefab.transform;
    }

    /// <summary>
    /// The head is the first entry in bodyParts, and its sprite renderer is the first entry in
    /// bodyPartsSprRen. SnakeView also gets the camera rig and the body prefab.
    /// </summary>
    private static void Worm(EggView egg, Transform cam)
    {
        GameObject worm = Object("Cacing");
        Snake snake = worm.AddComponent<Snake>();
        SnakeView snakeView = worm.AddComponent<SnakeView>();
        snake.snakeView = snakeView;
        snake.eggView = egg;

        GameObject head = Object("Head", worm.transform, 0, -2.5f);
        // The head is tagged Cacing, while the body prefab is tagged Cacing Body, so the two can
        // be told apart.
        Box(head, 1, 1, "Cacing");
        Rigidbody rb = head.AddComponent<Rigidbody>();
        // With no gravity and a drag of 2, the head slows down whenever nothing pushes it.
        rb.useGravity = false;
        rb.drag = 2;
        CacingFaceView face = head.AddComponent<CacingFaceView>();
        face.face = Art("Face", 6);
        face.spriteRenderer = Add<SpriteRenderer>("Head Sprite", head.transform);
        // The head starts on face sprite 0 of the six.
        face.spriteRenderer.sprite = face.face[0];

        snakeView.cam = cam;
        // Two speed particles are parented to the head, so they move with it.
        snakeView.particles = new[] { Add<ParticleSystem>("Speed Particle", head.transform), Add<ParticleSystem>("Speed Particle", head.transform) };
        snakeView.bodyParts.Add(head.transform);
        snakeView.bodyPartsSprRen.Add(face.spriteRenderer);

        // This prefab becomes SnakeView's cacingBodyPrefab. Its box is 0.6 square, against the
        // head's 1 square.
        GameObject body = Engine.Prefab("Cacing Body");
        Box(body, 0.6f, 0.6f, "Cacing Body");
        CacingBodyView bodyView = body.AddComponent<CacingBodyView>();
        bodyView.body = new Sprite { name = "Body" };
        bodyView.tail = new Sprite { name = "Tail" };
        bodyView.img = Add<SpriteRenderer>("Body Sprite", body.transform);
        snakeView.cacingBodyPrefab = bodyView;
    }

    /// <summary>
    /// The fish's box is 0.2 wide and 0.6 tall and tagged Fish. Its balloon starts hidden, 1.5
    /// above the fish, with a text mesh inside it.
    /// </summary>
    private static Transform FishPrefab()
    {
        GameObject prefab = Engine.Prefab("Fish Prefab");
        Box(prefab, 0.2f, 0.6f, "Fish");
        prefab.AddComponent<Animator>();
        prefab.AddComponent<SpriteRenderer>();
        FishPrefab fish = prefab.AddComponent<FishPrefab>();
        fish.balloon = Object("Balloon", prefab.transform, 0, 1.5f, false);
        fish.balloonTxt = Add<TextMesh>("Balloon Text", fish.balloon.transform);
        // The wider trigger lets a fish start fleeing before it is reached.
        FishPrefabScared scared = Add<FishPrefabScared>("Scared Trigger", prefab.transform);
        // The trigger's box is untagged and 6 by 4, against the fish's own 0.2 by 0.6, so only the
        // parent carries the Fish tag.
        Box(scared.gameObject, 6, 4);
        scared.parent = fish;
        return prefab.transform;
    }

    /// <summary>
    /// The tank's box is 1.5 by 0.8 and tagged Tank. Its smoke renderer sits 1 right and 0.3 up and
    /// is given seven frames.
    /// </summary>
    private static Transform TankPrefab()
    {
        GameObject prefab = Engine.Prefab("Tank Prefab");
        Box(prefab, 1.5f, 0.8f, "Tank");
        prefab.AddComponent<SpriteRenderer>();
        TankPrefab tank = prefab.AddComponent<TankPrefab>();
        tank.smokeSprRen = Add<SpriteRenderer>("Smoke", prefab.transform, 1, 0.3f);
        tank.smokeSpr = Art("Smoke", 7);
        return prefab.transform;
    }

    /// <summary>
    /// A bullet has an untagged box 0.3 square and a Rigidbody.
    /// </summary>
    private static Transform TankBulletPrefab()
    {
        GameObject prefab = Engine.Prefab("Tank Bullet Prefab");
        Box(prefab, 0.3f, 0.3f);
        prefab.AddComponent<Rigidbody>();
        prefab.AddComponent<SpriteRenderer>();
        prefab.AddComponent<TankBulletPrefab>();
        return prefab.transform;
    }

    /// <summary>
    /// The jellyfish hangs at y 2 with a 2 by 2 box. Both electric renderers start inactive, and
    /// the second hangs 3 below the jellyfish.
    /// </summary>
    private static KingJellyfish KingJellyfish()
    {
        KingJellyfish jellyfish = Add<KingJellyfish>("King Jellyfish", null, 0, 2);
        Box(jellyfish.gameObject, 2, 2, "King Jellyfish");
        Transform t = jellyfish.transform;
        jellyfish.bodySprRen = Add<SpriteRenderer>("Body", t);
        jellyfish.tentaclesSprRen = Add<SpriteRenderer>("Tentacles", t);
        jellyfish.bodySpr = Art("Jellyfish Body", 3);
        jellyfish.tentaclesSpr = Art("Tentacles", 3);
        jellyfish.Electric1SprRen = Add<SpriteRenderer>("Electric1", t, active: false);
        jellyfish.Electric2SprRen = Add<SpriteRenderer>("Electric2", t, 0, -3, false);
        jellyfish.Electric1Spr = Art("Electric1", 2);
        jellyfish.Electric2Spr = Art("Electric2", 5);
        // The lightning reaches from the jellyfish down under the sand.
        jellyfish.trigger = Add<KingJellyfishTrigger>("Strike Trigger", t, 0, -3.5f, false).gameObject;
        // The box is 7 tall and centred 3.5 below the jellyfish, so it spans from the jellyfish's
        // centre down to 7 below it, from world y 2 to -5.
        Box(jellyfish.trigger, 1, 7);
        return jellyfish;
    }

    /// <summary>
    /// The extra item is created inactive at the origin, with a 1 by 1 box, three frames, a sprite
    /// renderer and a particle.
    /// </summary>
    private static ExtraItem ExtraItem()
    {
        GameObject gameObject = Object("Extra Item", null, 0, 0, false);
        Box(gameObject, 1, 1);
        ExtraItem item = gameObject.AddComponent<ExtraItem>();
        item.extraItemSpr = Art("Extra Item", 3);
        item.sprRdr = Add<SpriteRenderer>("Extra Item Sprite", gameObject.transform);
        item.particle = Add<ParticleSystem>("Extra Item Particle", gameObject.transform);
        return item;
    }

    /// <summary>
    /// The live panel holds the two bars, four hunger markers and the combo text. The dead panel
    /// holds the result items, the top score and three buttons.
    /// </summary>
    private static void GameMenu()
    {
        GameMenuView view = Add<GameMenuView>("Game Menu View");
        Transform t = view.transform;
        view.liveMenuGmb = Object("liveMenuGmb", t);
        Transform live = view.liveMenuGmb.transform;
        view.barHungry = Object("barHungry", live).transform;
        view.barHealth = Object("barHealth", live).transform;
        view.laper1Img = Add<Image>("laper1Img", live);
        view.laper2Img = Add<Image>("laper2Img", live);
        view.laper3Img = Add<Image>("laper3Img", live);
        view.laper4Txt = Text("laper4Txt", live, "LAPER");
        view.comboTxt = Text("comboTxt", live);

        NgamukjirView ngamukjir = Add<NgamukjirView>("Ngamukjir", t, active: false);
        // Ngamukjir starts inactive. Its clip is 1.5 long and calls EndAnimation at its end.
        ngamukjir.gameObject.AddComponent<Animator>().clips.Add(Clip("Ngamukjir", 1.5f, (1.5f, "EndAnimation")));
        view.ngamukjirView = ngamukjir;

        view.deadMenuGmb = Object("deadMenuGmb", t);
        Transform dead = view.deadMenuGmb.transform;
        view.itemsParentGmb = Object("itemsParentGmb", dead);
        // Six item objects are created under itemsParentGmb.
        view.itemsGmb = Enumerable.Range(0, 6).Select(i => Object("itemsGmb" + i, view.itemsParentGmb.transform)).ToArray();
        // There are eight texts: the first six sit inside the six item objects, and the last two,
        // itemsTxt6 and itemsTxt7, sit straight under the dead panel.
        view.itemsTxt = Enumerable.Range(0, 8).Select(i => Text("itemsTxt" + i, i < 6 ? view.itemsGmb[i].transform : dead)).ToArray();
        view.topScoreGmb = Object("topScoreGmb", dead);
        view.cobaLagiBtn = Button("cobaLagiBtn", dead);
        view.bagusinCacingnyaBtn = Button("bagusinCacingnyaBtn", dead);
        view.balikBtn = Button("balikBtn", dead);
        // The manager is added last, once every field of the view has been set.
        Add<GameMenuManager>("Game Menu Manager").gameMenuView = view;
    }
}
