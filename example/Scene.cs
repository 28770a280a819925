// Builds the game's scene from the real classes of src/, wired as the engine's inspector would wire
// them. Every object is a blank placeholder: no art, no sound data.
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    /// <summary>
    /// Makes an object placed relative to its parent, or in the world when it has none. While
    /// Host.Load runs the builder, neither SetActive nor AddComponent wakes anything; Awake comes
    /// once the builder returns, and only for active objects in the scene.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, string tag = "Untagged", float x = 0, float y = 0, float z = 0, bool active = true)
    {
        var go = new GameObject(name) { tag = tag };
        if (parent != null)
            go.transform.parent = parent.transform;
        // Set after the parent, since the parent setter keeps the world position; this line then
        // places the object relative to the parent.
        go.transform.localPosition = new Vector3(x, y, z);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// The trigger flag decides which message Game.Hit sends: OnTriggerEnter if either side is a
    /// trigger, else OnCollisionEnter.
    /// </summary>
    static GameObject Solid(GameObject go, bool trigger = false)
    {
        go.AddComponent<BoxCollider>().isTrigger = trigger;
        return go;
    }

    static Text Label(GameObject ui, string name) => Make(name, ui).AddComponent<Text>();

    /// <summary>
    /// Marker i sits at the i-th x given, so the array keeps the order of the arguments: Markers(p,
    /// 0, -8, 8) gives markers at 0, -8 and 8 in that order.
    /// </summary>
    static Transform[] Markers(GameObject parent, params float[] xs)
    {
        var markers = new Transform[xs.Length];
        for (int i = 0; i < xs.Length; i++)
            markers[i] = Make("Marker " + i, parent, x: xs[i]).transform;
        return markers;
    }

    /// <summary>
    /// A trigger road tagged Segment, with an End marker 200 ahead and four tagged parts that
    /// Game.Hit can reach by tag. The children's positions are relative to the road.
    /// </summary>
    static GameObject Segment(string name, float z)
    {
        var road = Solid(Make(name, tag: "Segment", z: z), true);
        road.AddComponent<Segment>().end = Make("End", road, z: 200);
        Solid(Make("Terrain", road, "terrainCollider", x: 20));
        Solid(Make("Rail", road, "bridgehurdles", x: -20));
        Solid(Make("Ramp", road, "deathjump", z: 100), true);
        Solid(Make("Gate", road, "Forth", z: 150), true);
        return road;
    }

    static GameObject Obstacle(int index)
    {
        // Kind by index: 0 to 10 Single, 11 to 13 Double, 14 and 15 Tripple, 16 and 17 Forth, so
        // index 12 gives Double. Indices 6, 7 and 8 return before the kind is used.
        string score = index < 11 ? "Single" : index < 14 ? "Double" : index < 16 ? "Tripple" : "Forth";
        // Two zombie kinds, told apart only by name. Both carry the Zombie tag, which State counts
        // both as an obstacle and as a zombie.
        if (index == 6 || index == 7)
        {
            var zombie = Solid(Make(index == 6 ? "Zombie 1" : "Walker", tag: "Zombie"));
            zombie.AddComponent<Animator>();
            zombie.AddComponent<ZombieAttack>();
            Solid(Make("Death", zombie, "ZombieDeathColliders"), true);
            Solid(Make("Body", zombie, "bulletCollision"), true);
            Solid(Make("Head", zombie, "bulletCollision", y: 2), true);
            // Prefab takes the object out of the scene, so it is never woken and serves only as
            // the template for copies.
            return Host.Prefab(zombie);
        }
        if (index == 8)
        {
            var lion = Solid(Make("Lion", tag: "Animals"));
            lion.AddComponent<Animator>();
            lion.AddComponent<HorseFollow>().numTemp = 20;
            return Host.Prefab(lion);
        }
        // The kind is both in the hurdle's name and in the tag of its trigger child, e.g. "Double
        // hurdle 12" with a child tagged Double.
        var hurdle = Solid(Make(score + " hurdle " + index, tag: "hurdle"));
        Solid(Make("Score", hurdle, score), true);
        return Host.Prefab(hurdle);
    }

    public static void Build()
    {
        // One object carries GUIManager, AudioManagerScript and soundmenger, and every panel below
        // is its child.
        var ui = Make("UI");
        var gui = ui.AddComponent<GUIManager>();
        var music = ui.AddComponent<AudioManagerScript>();
        var sounds = ui.AddComponent<soundmenger>();
        gui.mainMenu = Make("MainMenu", ui);
        gui.mainMenuZombies = Make("MainMenuZombies", ui);
        // Only the main menu and its zombies start active. The other panels wait inactive until a
        // script turns them on, and State lists only active ones.
        gui.gameView = Make("GameView", ui, active: false);
        gui.gamePanel = Make("GamePanel", ui, active: false);
        gui.pauseMenu = Make("PauseMenu", ui, active: false);
        gui.gameOver = Make("GameOver", ui, active: false);
        gui.quit = Make("QuitDialog", ui, active: false);
        gui.InstructionPanel = Make("Instructions", ui, active: false);
        gui.howtoPlay = Make("HowToPlay", ui, active: false);
        // One object is shared by two scripts, so both switch the same button.
        gui.musicoffbutton = music.musicoffbutton = Make("MusicOff", ui, active: false);
        gui.soundoffbutton = sounds.soundoffbutton = Make("SoundOff", ui, active: false);
        gui.coinSlider = Make("CoinBar", ui).AddComponent<Slider>();
        // The coin bar holds up to 5, which State shows as "bar value/5".
        gui.coinSlider.maxValue = 5;
        gui.scoreText = Label(ui, "ScoreText");
        gui.txt = Label(ui, "DigitsText");
        gui.BestScoreText = Label(ui, "BestText");
        gui.coinText = Label(ui, "CoinText");
        gui._MoreApps = "https://example.com/more-apps";
        // The sound object is inactive and outside Host.Objects, but the scripts reach its sources
        // through these fields.
        gui.audioManager = Make("AudioManager", ui, active: false);
        music.backGroundMusic = gui.audioManager.AddComponent<AudioSource>();
        // Eight effect sources; State reports sound muted only when all eight are.
        sounds.player = new AudioSource[8];
        for (int i = 0; i < sounds.player.Length; i++)
            sounds.player[i] = gui.audioManager.AddComponent<AudioSource>();

        // Tagged MainCamera so Camera.main finds it; it stands 10 up and 20 back.
        var cam = Make("Main Camera", tag: "MainCamera", y: 10, z: -20);
        cam.AddComponent<Camera>();
        cam.AddComponent<ControlCamera>();
        // The follow script is added switched off.
        cam.AddComponent<SmoothFollow>().enabled = false;
        gui.camFollow = Make("CamFollow", cam);

        // The player's group starts inactive, so neither the player nor its scripts are among the
        // scene's active objects, and none of them wakes, until a script activates it.
        gui.horseObjects = Make("HorseObjects", active: false);
        // Lane markers in the order position1, position2 and position3, which State reads as
        // middle, left and right.
        var lanes = Markers(gui.horseObjects, 0, -8, 8);
        // The player's own collider is a trigger, so every Hit with the player sends
        // OnTriggerEnter.
        var playerObject = Solid(Make("Player", gui.horseObjects, "Player"), true);
        playerObject.AddComponent<CharacterController>();
        var player = playerObject.AddComponent<Player>();
        player.anim = playerObject.AddComponent<Animator>();
        (player.position1, player.position2, player.position3) = (lanes[0], lanes[1], lanes[2]);
        player.pauseCamera = Make("PauseCamera", playerObject);
        // A solid front collider 2 ahead of the player, carrying FrontCollision.
        Solid(Make("Front", playerObject, z: 2)).AddComponent<FrontCollision>();
        var gun = Make("Gun", playerObject, y: 1);
        var shoot = gun.AddComponent<ShootBullet>();
        shoot.animm = gun.AddComponent<Animator>();
        shoot.max = Make("Muzzle", gun, z: 1);
        shoot.shootingRot = Make("ShootingRot", gun);
        // The bullet template is a kinematic trigger, so the frame loop never moves it by its
        // velocity.
        var bullet = Solid(Make("Bullet"), true);
        bullet.AddComponent<Rigidbody>().isKinematic = true;
        bullet.AddComponent<BulletCollision>();
        bullet.AddComponent<DestroyBullet>();
        // Copies of the template are named "Bullet(Clone)", the name State counts.
        shoot.shootBullet = Host.Prefab(bullet);
        // Two trigger cleaners trail the player, 30 and 40 behind, and move with it.
        Solid(Make("ObstacleCleaner", playerObject, z: -30), true).AddComponent<DestroyObstacle>();
        Solid(Make("Cleaner", playerObject, z: -40), true).AddComponent<Destroy>();

        // A child of the camera. At load the camera is at (0, 10, -20), so the local (0, -10, 20)
        // puts the generator at world (0, 0, 0), and it then moves with the camera.
        gui.obstaclesGeneration = Make("ObstaclesGenerator", cam, y: -10, z: 20, active: false);
        var obstacles = gui.obstaclesGeneration.AddComponent<ObstaclesGenerator>();
        // Spawn points: three lanes for single obstacles, two points halfway between lanes for
        // double ones, and the middle for triple and full-width ones.
        obstacles.singleLaneObstaclePos = Markers(gui.obstaclesGeneration, -8, 0, 8);
        obstacles.doubleLaneObstaclePos = Markers(gui.obstaclesGeneration, -4, 4);
        obstacles.triLaneObstaclePos = Markers(gui.obstaclesGeneration, 0);
        obstacles.fullPathObstaclePos = Markers(gui.obstaclesGeneration, 0);
        // Eighteen templates, one for each index 0 to 17 as Obstacle sorts them.
        obstacles.randomallobstacles = new GameObject[18];
        for (int i = 0; i < 18; i++)
            obstacles.randomallobstacles[i] = Obstacle(i);

        gui.coinGenerator = Make("CoinGenerator", active: false);
        var coins = gui.coinGenerator.AddComponent<GrassGeneratorScript>();
        coins.coinPosition = Markers(gui.coinGenerator, -8, 0, 8);
        // Two coin templates, trigger solids tagged Coins, each with a non-kinematic body that the
        // frame loop moves by its velocity.
        coins.coin = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            coins.coin[i] = Host.Prefab(Solid(Make("Coin " + i, tag: "Coins"), true));
            coins.coin[i].AddComponent<Rigidbody>();
        }
        coins.player = playerObject;
        coins.timeStep = 1;

        var segments = Make("SegmentGenerator").AddComponent<SegmentGeneratorScript>();
        // This road is live in the scene at z = 0, while the array holds two more roads, detached
        // as templates.
        segments.leafGameObject = Segment("Road", 0);
        segments.segmentArray = new[] { Host.Prefab(Segment("Road", 0)), Host.Prefab(Segment("Bridge", 0)) };
        // Three blank environment objects, live in the scene at the origin.
        segments.enviornment = new[] { Make("Trees"), Make("Rocks"), Make("Houses") };
    }
}
