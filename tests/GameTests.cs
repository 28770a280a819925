/*
 * Tests that play the whole game through text commands passed to Game.Run (wait, tap, swipe, hit,
 * key) and then check the scene through static singletons such as the GUI manager, the player and
 * the audio sources. xUnit builds a fresh instance for each test. The constructor points
 * preferences at a new temporary file, seeds the random generator and calls Game.Start, and
 * Dispose deletes that file. The helper properties read the singletons on each access, so they
 * resolve the new objects whenever a test calls Game.Start again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The game's jobs, played through the example's scene and commands.</summary>
public class GameTests : IDisposable
{
    /// <summary>
    /// Each test instance gets its own preferences file, so saved sound states and best scores
    /// cannot carry over from one test to another.
    /// </summary>
    readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid());

    public GameTests()
    {
        // Sends anything the game writes to standard error into a null writer, so it does not
        // appear in the test output.
        Console.SetError(TextWriter.Null);
        Time.timeScale = 1;
        Host.PrefsPath = prefs;
        // A fixed seed makes the random spawn choices repeat from run to run.
        UnityEngine.Random.InitState(5);
        // Game.Start comes after PrefsPath is set, so the game loads its preferences from this
        // test's file.
        Game.Start();
    }

    /// <summary>
    /// File.Delete does not throw when the file was never written.
    /// </summary>
    public void Dispose() => File.Delete(prefs);

    /// <summary>
    /// Commands run strictly in order, and each one finishes before the next starts, so a "wait"
    /// advances time for everything queued before it.
    /// </summary>
    static void Do(params string[] commands)
    {
        foreach (string command in commands)
            Game.Run(command);
    }

    /// <summary>
    /// These are expression-bodied properties rather than cached fields, so after a restart they
    /// return the new instances.
    /// </summary>
    static GUIManager Gui => GUIManager.GuiInstance;
    static Player Hero => Player.PlayerInstance;
    static AudioSource Music => AudioManagerScript.AudioInstence.backGroundMusic;
    static AudioSource[] Sounds => soundmenger.instance.player;
    /// <summary>
    /// FindGameObjectWithTag returns null when nothing carries the tag, which WaitFor relies on.
    /// </summary>
    static GameObject First(string tag) => GameObject.FindGameObjectWithTag(tag);

    /// <summary>
    /// Polls in 0.02 s steps up to 1800 times, which is 36 simulated seconds, and returns null if
    /// nothing with the tag ever appears.
    /// </summary>
    static GameObject WaitFor(string tag)
    {
        for (int i = 0; i < 1800 && First(tag) == null; i++)
            Do("wait 0.02");
        return First(tag);
    }

    [Fact]
    public void PlayLeavesTheMenuStartsTheGameAndAppliesSavedSoundStates()
    {
        Assert.True(Gui.mainMenu.activeSelf);
        // A value of 1 means muted: after play, music and every sound are muted here and unmuted
        // once the keys are 0.
        PlayerPrefs.SetInt("musicstate", 1);
        PlayerPrefs.SetInt("soundState", 1);
        Do("wait 4", "tap playGame");
        Assert.False(Gui.mainMenu.activeSelf || Gui.mainMenuZombies.activeSelf);
        Assert.True(Gui.gamePanel.activeSelf && Gui.horseObjects.activeSelf && Gui.obstaclesGeneration.activeSelf && Gui.coinGenerator.activeSelf);
        Assert.Equal(2.5, Gui.obstaclesGeneration.GetComponent<ObstaclesGenerator>().timeStep, 3);
        Assert.True(First("MainCamera").GetComponent<SmoothFollow>().enabled);
        Assert.True(Music.mute);
        Assert.All(Sounds, s => Assert.True(s.mute));
        // The how-to-play panel is still shown 2.9 s after play and is gone by 3.1 s.
        Do("wait 2.9");
        Assert.True(Gui.howtoPlay.activeSelf);
        Do("wait 0.2");
        Assert.False(Gui.howtoPlay.activeSelf);
        PlayerPrefs.SetInt("musicstate", 0);
        PlayerPrefs.SetInt("soundState", 0);
        // Tapping play again while already playing applies the stored sound states again.
        Do("tap playGame");
        Assert.False(Music.mute);
        Assert.All(Sounds, s => Assert.False(s.mute));
    }

    [Fact]
    public void PlayerRunsForwardAndSwipesChangeLaneOnTheGroundOrJump()
    {
        // Jumping at once and waiting 0.5 s leaves the player back on the ground at y 0.
        Do("tap playGame", "swipe 0 100", "wait 0.5");
        Assert.Equal(0, Hero.transform.position.y);
        float z = Hero.transform.position.z;
        Do("wait 1");
        // Forward speed is 40 units per second, checked to one decimal.
        Assert.Equal(z + 40, Hero.transform.position.z, 1);
        // The right swipe comes with no wait after the left one and has no effect: the player ends
        // in the left lane at x -8.
        Do("swipe -100 0", "swipe 100 0", "wait 0.6");
        Assert.Equal(-8, Hero.transform.position.x);
        // Lanes are 8 apart at -8, 0 and 8. A further left swipe at -8 keeps the player there, and
        // two right swipes reach 8.
        Do("swipe -100 0", "wait 0.6", "swipe 100 0", "wait 0.6", "swipe 100 0", "wait 0.6");
        Assert.Equal(8, Hero.transform.position.x);
        // A 29-pixel swipe is too short to count as a lane change.
        Do("swipe -29 0", "wait 0.6");
        Assert.Equal(8, Hero.transform.position.x);
        Do("swipe 0 100", "wait 0.3");
        Assert.True(Hero.transform.position.y > 1);
        // A sideways swipe during a jump leaves the lane unchanged.
        Do("swipe -100 0", "wait 0.6");
        Assert.Equal(8, Hero.transform.position.x);
        Do("wait 0.5");
        Assert.Equal(0, Hero.transform.position.y);
        float radius = Hero.GetComponent<CharacterController>().radius;
        // The deathjump trigger launches the player, and 0.5 s later the controller radius matches
        // its starting value again.
        Do("hit deathjump", "wait 0.3");
        Assert.True(Hero.transform.position.y > 1);
        Do("wait 0.2");
        Assert.Equal(radius, Hero.GetComponent<CharacterController>().radius);
    }

    [Fact]
    public void ScoreTriggersAddTheirPointsTimesTheMultiplierAndTheTextsFollow()
    {
        Do("tap playGame");
        Gui.obstaclesGeneration.GetComponent<ObstaclesGenerator>().timeStep = 0;
        Do("wait 3");
        // Multiplier 2, so the listed points are twice each trigger's base value. Starting from 0,
        // the total is 30+50+80+100 = 260.
        Gui.coin = 2;
        foreach (var (tag, points) in new[] { ("Single", 30), ("Double", 50), ("Tripple", 80), ("Forth", 100) })
        {
            float before = Gui.score;
            Do("hit " + tag);
            Assert.Equal(before + points, Gui.score);
        }
        Assert.Equal("260", Gui.scoreText.text);
        Assert.Equal("260", Gui.txt.text);
        Gui.score = 1234567;
        Do("wait 0.02");
        Assert.Equal("1234567", Gui.scoreText.text);
        // txt keeps only the first six characters of the score, so 1234567 shows as "123456".
        Assert.Equal("123456", Gui.txt.text);
    }

    [Fact]
    public void CoinsFillTheBarAndAFullBarRaisesTheMultiplier()
    {
        // The wait gives the coin generator time to place a coin.
        Do("tap playGame", "wait 6");
        var coin = First("Coins");
        Do("hit Coins");
        // Each coin adds 1 to the bar, and the picked coin rises above y 8. The fifth coin empties
        // the bar and raises the multiplier to 2.
        Assert.Equal(1, Gui.coinSlider.value);
        Assert.True(coin.transform.position.y > 8);
        Do("hit Coins", "hit Coins", "hit Coins", "hit Coins");
        Assert.Equal(0, Gui.coinSlider.value);
        Assert.Equal(2, Gui.coin);
        Assert.Equal("2 x", Gui.coinText.text);
        // Unity's bool conversion of an object is false once it has been destroyed. The coin is
        // removed within a second of being picked.
        Assert.True(coin);
        Do("wait 1");
        Assert.False(coin);
    }

    [Fact]
    public void DeathStopsThePlayerAndGameOverShowsABestScoreThatOnlyRisesAndIsKept()
    {
        // With multiplier 1, Forth gives 50. The terrain collider kills the player, which disables
        // it and hides the game panel.
        Do("tap playGame", "hit Forth", "hit terrainCollider");
        Assert.False(Hero.enabled || Gui.gamePanel.activeSelf);
        float z = Hero.transform.position.z;
        // The game-over panel appears between 1.9 s and 2.1 s after death, and the player does not
        // move meanwhile.
        Do("wait 1.9");
        Assert.False(Gui.gameOver.activeSelf);
        Assert.Equal(z, Hero.transform.position.z);
        Do("wait 0.2");
        Assert.True(Gui.gameOver.activeSelf);
        Assert.Equal("50", Gui.BestScoreText.text);

        // Restarting on the same preferences file keeps the best score of 50, and a later run that
        // scores nothing leaves it unchanged.
        Host.PrefsPath = prefs;
        Game.Start();
        Do("tap playGame", "hit bridgehurdles", "wait 2.1");
        Assert.Equal("50", Gui.BestScoreText.text);

        Game.Start();
        Do("tap playGame");
        WaitFor("hurdle");
        // Forth with multiplier 2 scores 100, which replaces the best score of 50.
        Gui.coin = 2;
        Do("hit Forth", "hit hurdle", "wait 2.1");
        Assert.True(Gui.gameOver.activeSelf);
        Assert.Equal("100", Gui.BestScoreText.text);
    }

    [Fact]
    public void PauseAndResumeByButtonsAndByEscapeButNotOnceTheGameIsOver()
    {
        // Pausing freezes the player and drops the music volume to 0. Resuming restores volume 1
        // and movement.
        Do("tap playGame", "tap PauseInPlayingMode");
        float z = Hero.transform.position.z;
        Do("wait 1");
        Assert.True(Gui.pauseMenu.activeSelf);
        Assert.Equal(z, Hero.transform.position.z);
        Assert.Equal(0, Music.volume);
        Do("tap ResumeInPauseMode", "wait 1");
        Assert.False(Gui.pauseMenu.activeSelf);
        Assert.True(Hero.transform.position.z > z + 30);
        Assert.Equal(1, Music.volume);
        // Escape toggles pause on and off during play, but once the game is over it opens nothing.
        Do("key Escape");
        Assert.True(Gui.pauseMenu.activeSelf);
        Do("key Escape");
        Assert.False(Gui.pauseMenu.activeSelf);
        Do("hit terrainCollider", "wait 2.1", "key Escape");
        Assert.False(Gui.pauseMenu.activeSelf);
    }

    [Fact]
    public void RestartPlaysAgainAtOnceAndMainMenuShowsTheMenu()
    {
        // Restart goes straight back into play with the score at 0 and the player near the start.
        Do("tap playGame", "hit Forth", "hit terrainCollider", "wait 2.1", "tap restart");
        Assert.True(Gui.gamePanel.activeSelf && Hero.enabled);
        Assert.False(Gui.mainMenu.activeSelf || Gui.gameOver.activeSelf);
        Assert.Equal(0, Gui.score);
        Assert.True(Hero.transform.position.z < 1);
        Do("tap PauseInPlayingMode", "tap MainMenu");
        Assert.True(Gui.mainMenu.activeSelf);
        Assert.False(Gui.gamePanel.activeSelf || Gui.pauseMenu.activeSelf || Gui.horseObjects.activeSelf);
        // The game-over menu button also returns to the main menu and hides the animals.
        Do("tap playGame", "hit terrainCollider", "wait 2.1", "tap MainMenuGameOver");
        Assert.True(Gui.mainMenu.activeSelf);
        Assert.False(Gui.gameOver.activeSelf || Gui.horseObjects.activeSelf);
    }

    [Fact]
    public void QuitDialogOpensOnEscapeNoReturnsAndYesQuitsForgettingSoundChoices()
    {
        // Both sound choices are set first, so the check after YesQuit shows that quitting deletes
        // both keys.
        Do("tap musicBtnTap", "tap SoundBtnTap", "key Escape");
        Assert.True(Gui.quit.activeSelf);
        Assert.False(Gui.mainMenu.activeSelf);
        Do("tap NoQuit");
        Assert.False(Gui.quit.activeSelf);
        Assert.True(Gui.mainMenu.activeSelf);
        Do("key Escape", "tap YesQuit");
        Assert.True(Host.HasQuit);
        Assert.False(PlayerPrefs.HasKey("musicstate") || PlayerPrefs.HasKey("soundState"));
    }

    [Fact]
    public void InstructionsPanelOpensAndClosesByItsButtonAndByEscape()
    {
        Do("tap instructionsPanel");
        Assert.True(Gui.InstructionPanel.activeSelf);
        Assert.False(Gui.mainMenu.activeSelf);
        Do("tap instructionsPanelBack");
        Assert.False(Gui.InstructionPanel.activeSelf);
        Assert.True(Gui.mainMenu.activeSelf);
        // Escape closes the instructions panel and returns to the menu rather than opening the
        // quit dialog.
        Do("tap instructionsPanel", "key Escape");
        Assert.False(Gui.InstructionPanel.activeSelf || Gui.quit.activeSelf);
        Assert.True(Gui.mainMenu.activeSelf);
    }

    [Fact]
    public void MusicButtonMutesThenUnmutesAndTheChoiceHoldsAfterARestart()
    {
        Do("tap musicBtnTap");
        Assert.True(Music.mute && Gui.musicoffbutton.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("musicstate"));
        Do("tap musicBtnTap");
        Assert.False(Music.mute || Gui.musicoffbutton.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("musicstate"));
        // The muted music choice is stored as musicstate 1 and still applies after a restart.
        Do("tap musicBtnTap", "tap restart");
        Assert.True(Music.mute && Gui.musicoffbutton.activeSelf);
    }

    [Fact]
    public void SoundButtonMutesThenUnmutesEverySource()
    {
        Do("tap SoundBtnTap");
        Assert.All(Sounds, s => Assert.True(s.mute));
        Assert.True(Gui.soundoffbutton.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("soundState"));
        Do("tap SoundBtnTap");
        Assert.All(Sounds, s => Assert.False(s.mute));
        Assert.False(Gui.soundoffbutton.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("soundState"));
    }

    [Fact]
    public void CameraViewsCycleAndTheCameraMovesForwardOnlyWhilePlaying()
    {
        // The camera stays still on the menu and moves 40 units per second while playing.
        var cam = First("MainCamera").transform;
        float z = cam.position.z;
        Do("wait 1");
        Assert.Equal(z, cam.position.z);
        Do("tap playGame");
        z = cam.position.z;
        Do("wait 1");
        Assert.Equal(z + 40, cam.position.z, 0);
        // Each tap moves to the next view, in the order yaw 20 at (-15, -5), yaw -20 at (15, 5),
        // then back to 0 at (0, 0). Each view settles within 2.1 s, and the yaw is compared
        // exactly.
        foreach (var (yaw, x, y) in new[] { (20f, -15f, -5f), (-20f, 15f, 5f), (0f, 0f, 0f) })
        {
            Do("tap InGameCamChange", "wait 2.1");
            Assert.Equal(yaw, Gui.camFollow.transform.localEulerAngles.y);
            Assert.Equal(x, Gui.camFollow.transform.localPosition.x, 1);
            Assert.Equal(y, Gui.camFollow.transform.localPosition.y, 1);
        }
        Do("tap PauseInPlayingMode");
        z = cam.position.z;
        Do("wait 1");
        Assert.Equal(z, cam.position.z);
    }

    [Fact]
    public void ShareAndMoreAppsPrintWhatTheyWouldOpen()
    {
        // Console output is captured, and the finally block restores it even if a tap throws.
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try { Do("tap share", "tap moreapps"); }
        finally { Console.SetOut(console); }
        // Share prints the store page address, and moreapps prints the GUI's _MoreApps text.
        Assert.Contains("https://play.google.com/store/apps/details?id=com.example.game", output.ToString());
        Assert.Contains(Gui._MoreApps, output.ToString());
    }

    [Fact]
    public void FireShootsOneBulletASecondLaterThatKillsAZombieForPoints()
    {
        Do("tap playGame");
        var zombie = WaitFor("Zombie").GetComponent<ZombieAttack>();
        // Two taps still yield a single bullet, and it appears only after a one-second delay.
        Do("tap Fire", "tap Fire");
        Assert.DoesNotContain(Host.Objects, g => g.name == "Bullet(Clone)");
        Do("wait 1");
        var bullet = Host.Objects.Single(g => g.name == "Bullet(Clone)");
        float z = bullet.transform.position.z;
        Do("wait 0.1");
        // The bullet covers more than 25 units in 0.1 s.
        Assert.True(bullet.transform.position.z > z + 25);
        float score = Gui.score;
        // A bullet hit disables the zombie, destroys the bullet, sets ZombieAnim to 2, disables
        // the collider on its second child and adds 50 points.
        Do("hit bulletCollision Bullet");
        Assert.False(zombie.enabled || bullet);
        Assert.Equal(2, zombie.anim.GetInteger("ZombieAnim"));
        Assert.False(zombie.transform.GetChild(1).GetComponent<Collider>().enabled);
        Assert.Equal(score + 50, Gui.score);
    }

    [Fact]
    public void ZombiesWalkTowardThePlayerAttackOnContactAndEatAPlayerTheyKill()
    {
        Do("tap playGame");
        var zombie = WaitFor("Zombie").GetComponent<ZombieAttack>();
        float z = zombie.transform.position.z;
        Do("wait 0.5");
        // Zombies walk toward negative z at 10 units per second: 5 units in 0.5 s.
        Assert.Equal(z - 5, zombie.transform.position.z, 1);
        Do("hit Zombie");
        Assert.Equal(1, zombie.anim.GetInteger("ZombieAnim"));
        // The attack sound index depends on which zombie prefab spawned: 2 for "Zombie 1(Clone)",
        // otherwise 1.
        Assert.True(Sounds[zombie.name == "Zombie 1(Clone)" ? 2 : 1].isPlaying);
        // When a zombie kills the player, both are disabled and the zombie's animation state
        // becomes 3.
        Do("hit ZombieDeathColliders");
        Assert.False(Hero.enabled || zombie.enabled);
        Assert.Equal(3, zombie.anim.GetInteger("ZombieAnim"));
    }

    [Fact]
    public void AnimalsChaseByDistanceBandsAndStopWhenTheyHitThePlayersFront()
    {
        Do("tap playGame");
        var animal = WaitFor("Animals").GetComponent<HorseFollow>();
        var anim = animal.GetComponent<Animator>();
        // Records each new AnimalState value until it reaches 2, capped at 10 entries so a wrong
        // sequence cannot loop forever.
        var states = new List<int> { anim.GetInteger("AnimalState") };
        while (states.Last() != 2 && states.Count < 10)
        {
            Do("wait 0.02");
            if (anim.GetInteger("AnimalState") != states.Last())
                states.Add(anim.GetInteger("AnimalState"));
        }
        Assert.Equal(new[] { 0, 4, 1, 2 }, states);
        // Hitting the player's front disables the animal, and it stays where it stopped.
        Do("hit Animals Front");
        Vector3 stopped = animal.transform.position;
        Do("wait 1");
        Assert.False(animal.enabled);
        Assert.Equal(stopped, animal.transform.position);
    }

    [Fact]
    public void GeneratorsSpawnAheadSegmentsGrowOncePerSegmentAndCleanupTriggersRemove()
    {
        // Exactly one of the three scenery names has no object in the scene before play.
        Assert.Single(new[] { "Trees", "Rocks", "Houses" }, name => !Host.Objects.Any(g => g.name == name));
        Do("tap playGame");
        var coin = WaitFor("Coins");
        // Coins spawn 500 units ahead of the player and hurdles 300 beyond the first single-lane
        // position. After spawning, the obstacle interval has dropped below 2.5.
        Assert.Equal(500, coin.transform.position.z - Hero.transform.position.z, 3);
        var obstacles = Gui.obstaclesGeneration.GetComponent<ObstaclesGenerator>();
        var hurdle = WaitFor("hurdle");
        Assert.Equal(300, hurdle.transform.position.z - obstacles.singleLaneObstaclePos[0].position.z, 3);
        Assert.True(obstacles.timeStep < 2.5);

        var leaf = SegmentGeneratorScript.Instance.leafGameObject;
        // Touching the leaf segment's trigger adds a second segment and moves the leaf to z 200.
        Do("hit Segment");
        leaf.SendMessage("OnTriggerEnter", Hero.GetComponent<Collider>());
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Segment").Length);
        Assert.Equal(200, SegmentGeneratorScript.Instance.leafGameObject.transform.position.z);

        // ObstacleCleaner removes hurdles but not coins. Only Cleaner removes coins.
        Do("hit hurdle ObstacleCleaner", "hit Coins ObstacleCleaner");
        Assert.False(hurdle);
        Assert.True(coin);
        Do("hit Coins Cleaner");
        Assert.False(coin);

        // With a zero interval, 8 seconds is enough for every obstacle prefab to be cloned at
        // least once.
        obstacles.timeStep = 0;
        Do("wait 8");
        Assert.All(obstacles.randomallobstacles, prefab => Assert.Contains(Host.Objects, g => g.name == prefab.name + "(Clone)"));
    }
}
