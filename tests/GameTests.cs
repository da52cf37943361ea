/*
 * Each test loads scenes through Scenes' builders, drives the real scripts with Engine frames,
 * clicks and messages, then checks what shows by object name, Text content, PlayerPrefs and Time.
 * Engine, PlayerPrefs, Time and RCC_Settings are static and shared across tests, so the
 * constructor clears saved values and the time scale. Every test begins by loading a scene, which
 * destroys whatever an earlier test left. Time.time is never reset, so the tests measure spans
 * with Engine.Run rather than absolute times.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// What the game does, through the example's scenes, clicking and colliding as the player would.
public class GameTests
{
    public GameTests()
    {
        // Re-registering only overwrites the same dictionary entries.
        PlayerPrefs.DeleteAll();
        // Earlier tests leave timeScale at 0 or 0.3.
        Time.timeScale = 1;
        Scenes.Register();
    }

    static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Frame();
    }

    /// <summary>
    /// Searches all objects, active or not, and throws if the name is absent.
    /// </summary>
    static GameObject Find(string name) => Engine.objects.First(o => o.name == name);
    /// <summary>
    /// Uses activeInHierarchy, so an object under a hidden parent counts as hidden.
    /// </summary>
    static bool Shown(string name) => Find(name).activeInHierarchy;
    static string TextOf(string name) => Find(name).GetComponent<Text>().text;
    /// <summary>
    /// Finds a script on any object, inactive ones too, unlike FindObjectOfType.
    /// </summary>
    static T Script<T>() where T : class => Engine.objects.Select(o => o.GetComponent<T>()).First(s => s != null);
    /// <summary>
    /// Single fails the test unless exactly one player car is active.
    /// </summary>
    static GameObject PlayerCar() => Engine.objects.Single(o => o.activeInHierarchy && o.tag == "Player");
    static GameObject[] Enemies() =>
        Engine.objects.Where(o => o.activeInHierarchy && o.GetComponent<EnemyTriggerScripts>() != null).ToArray();
    static void Hit(GameObject enemy) => enemy.SendMessage("OnCollisionEnter", new Collision { gameObject = PlayerCar() });

    // What LevelButton does, after level selection has unlocked level 1 at least.
    static GameManager Play(int level, int unlocked = 1)
    {
        PlayerPrefs.SetInt("UnlockedLevel", unlocked);
        // The static level number outlives the scene change, since loading a scene destroys only
        // objects.
        LevelSelcectionScript.selectedLevelNumber = level;
        Load("Main");
        Engine.Frame();
        return GameManager.instance;
    }

    static VehcileSelectionScript OpenCarSelection()
    {
        Load("MainMenu");
        Script<MainMenuScript>().PlayButtonClick();
        return Script<VehcileSelectionScript>();
    }

    [Fact]
    public void SplashLoadsTheMenuAfterItsTime()
    {
        Load("Splash");
        // Counting the load frame, 2.9 s is 146 frames, short of the 3 s wait; the next 0.2 s
        // passes it and leaves a frame to carry out the pending load.
        Engine.Run(2.9f);
        Assert.Equal("Splash", Engine.scene);
        Engine.Run(0.2f);
        Assert.Equal("MainMenu", Engine.scene);
    }

    [Fact]
    public void MainMenuSetsSteeringHandlesBackKeyLinksAndPlay()
    {
        Load("MainMenu");
        var menu = Script<MainMenuScript>();
        var settings = RCC_Settings.Instance;
        (menu.butonToogle.isOn, menu.tiltToogle.isOn) = (false, true);
        // With Tilt on, accelerometer steering is expected to be turned on.
        menu.ToogleSwitch();
        Assert.True(settings.useAccelerometerForSteering);
        settings.useSteeringWheelForSteering = true;
        (menu.butonToogle.isOn, menu.tiltToogle.isOn) = (true, false);
        // With Buttons on, both steering flags must be cleared, including the wheel flag set by
        // hand above.
        menu.ToogleSwitch();
        Assert.False(settings.useAccelerometerForSteering || settings.useSteeringWheelForSteering);

        Assert.False(Shown("ExitDialog"));
        Engine.keys.Add(KeyCode.Escape);
        Engine.Frame();
        Engine.keys.Remove(KeyCode.Escape);
        Assert.True(Shown("ExitDialog"));
        bool quit = false;
        Action onQuit = () => quit = true;
        // In this host, Quit only raises quitting, so the test listens for that event and
        // unsubscribes so that no handler outlives the test.
        Application.quitting += onQuit;
        menu.ExitDialogYesButton();
        Application.quitting -= onQuit;
        Assert.True(quit);

        Assert.Contains("OpenURL https://example.org/more", ScriptTests.Printed(() => menu.LinkClick("https://example.org/more")));
        menu.PlayButtonClick();
        Assert.False(Shown("MainMenu"));
        Assert.True(Shown("VehicleSelection"));
    }

    [Fact]
    public void CarSelectionWrapsShowsOwnershipAndSellsForEarnings()
    {
        var cars = OpenCarSelection();
        // Going left from the first car wraps round to the third.
        cars.LeftButonClick();
        Assert.True(Shown("Car3") && Shown("Specs3") && !Shown("Car1"));
        cars.RightButtonClick();
        // The free first car shows as Owned, with no lock and no buy button.
        Assert.True(Shown("Car1") && !Shown("Locked") && !Shown("BuyButton"));
        Assert.Equal("Owned", TextOf("Price"));

        cars.RightButtonClick();
        Assert.True(Shown("Locked") && Shown("BuyButton"));
        Assert.Equal("$300", TextOf("Price"));
        // Selecting a car not yet bought shows the cash dialog instead of the levels.
        cars.SlectButtonClick();
        Assert.True(Shown("InsufficientCash") && !Shown("LevelSelection"));
        Find("InsufficientCash").SetActive(false);
        cars.BuyButtonClick();
        Assert.True(Shown("InsufficientCash") && !Shown("UnlockDialog"));

        Find("InsufficientCash").SetActive(false);
        PlayerPrefs.SetInt("TotalEarning", 500);
        // With 500 coins the 300 car can be bought, leaving $200 and saving Vehicle2 as 1.
        cars.BuyButtonClick();
        Assert.True(Shown("UnlockDialog") && !Shown("InsufficientCash"));
        cars.UnloackDialogYesButton();
        Assert.False(Shown("UnlockDialog"));
        Assert.Equal("$200", TextOf("Earnings"));
        Assert.Equal("Owned", TextOf("Price"));
        Assert.Equal(1, PlayerPrefs.GetInt("Vehicle2"));

        cars.SlectButtonClick();
        Assert.True(Shown("LevelSelection") && !Shown("VehicleSelection"));
        cars.backButtonClick();
        Assert.True(Shown("MainMenu") && !Shown("VehicleSelection"));
    }

    [Fact]
    public void LevelSelectionUnlocksLevelOneAndLoadsOnlyUnlockedLevels()
    {
        var cars = OpenCarSelection();
        PlayerPrefs.SetInt("TotalEarning", 300);
        cars.RightButtonClick();
        cars.BuyButtonClick();
        cars.UnloackDialogYesButton();
        cars.SlectButtonClick();
        var levels = Script<LevelSelcectionScript>();
        // Opening level selection is expected to raise UnlockedLevel from the cleared 0 to 1, so
        // only Level1's Lock is hidden.
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockedLevel"));
        Assert.Equal(new[] { "Level1" }, levels.levelButton.Where(b => !b.transform.GetChild(0).gameObject.activeSelf).Select(b => b.name));

        // A locked level shows the dialog and loads nothing, so a frame later the scene is still
        // MainMenu.
        levels.LevelButton(2);
        Assert.True(Shown("UnlockLevelFirst"));
        Engine.Frame();
        Assert.Equal("MainMenu", Engine.scene);
        levels.BackButtonClick();
        Assert.True(Shown("VehicleSelection") && !Shown("LevelSelection"));

        cars.RightButtonClick();
        cars.SlectButtonClick();
        levels.LevelButton(1);
        Assert.True(Shown("Loading"));
        Engine.Frame();
        Assert.Equal("Main", Engine.scene);
        // The bought second car is the one driven, out of PlayerCar1 to PlayerCar3.
        Assert.Equal("PlayerCar2", PlayerCar().name);
        Assert.Equal("Hit : 0 / 2", TextOf("Hits"));
    }

    [Fact]
    public void HitLevelIsCompleteThreeScaledSecondsAfterTheLastHit()
    {
        Play(1);
        var player = PlayerCar();
        // The player starts on a spawn point, the helicopter on the player, and the level's one
        // enemy on a waypoint.
        Assert.Contains(player.transform.position, Script<GameManager>().playerCarSpawnPoints.Select(p => p.position));
        Assert.Equal(player.transform.position, Find("Heli").transform.position);
        var enemy = Assert.Single(Enemies());
        Assert.Contains(enemy.transform.position, Script<RCC_AIWaypointsContainer>().waypoints.Select(w => w.position));
        Assert.True(Shown("Objective"));
        Assert.EndsWith("hit it 2 Times", TextOf("Objective"));
        Assert.Equal("Hit : 0 / 2", TextOf("Hits"));

        Hit(enemy);
        Assert.Equal("Hits:  1 / 2", enemy.transform.GetChild(2).GetComponent<Text>().text);
        Assert.Equal("Hits:  1 / 2", TextOf("Hits"));
        // The second hit wrecks the enemy: particles play, its drivers are disabled, the camera
        // follows it and time slows to 0.3.
        Hit(enemy);
        Assert.True(enemy.GetComponent<ParticleSystem>().isPlaying);
        Assert.False(enemy.GetComponent<RCC_CarControllerV3>().enabled || enemy.GetComponent<RCC_AICarController>().enabled);
        Assert.Same(enemy.transform, Script<RCC_Camera>().playerCar);
        Assert.Equal(0.3f, Time.timeScale);
        // At 0.3 each frame adds 0.006 s of game time, so the 3 s delay needs 500 frames: 9.9 s of
        // Run is 495 frames (2.97 s), and 0.2 s more adds 10 frames (3.03 s).
        Engine.Run(9.9f);
        Assert.False(Shown("LevelComplete"));
        Engine.Run(0.2f);
        Assert.True(Shown("LevelComplete") && Shown("Next"));
        Assert.Equal(TextOf("Time").Replace("Sec", " Sec"), TextOf("CompleteTime"));
        // Level 1 pays 300 into the cleared earnings and unlocks level 2; the complete dialog
        // stops time and mutes audio.
        Assert.Equal(300, PlayerPrefs.GetInt("TotalEarning"));
        Assert.Equal(2, PlayerPrefs.GetInt("UnlockedLevel"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, AudioListener.volume);

        // Completing level 1 again with 3 unlocked leaves UnlockedLevel at 3 rather than lowering
        // it.
        Play(1, unlocked: 3).LevelComplete();
        Assert.Equal(3, PlayerPrefs.GetInt("UnlockedLevel"));
    }

    [Fact]
    public void DestroyLevelIsCompleteWhenEveryCarIsWrecked()
    {
        // Level 6 reads levelCars[5] = 2, so two enemies start, each on the waypoint its AI
        // controller targets.
        Play(6);
        var enemies = Enemies();
        Assert.Equal(2, enemies.Length);
        var waypoints = Script<RCC_AIWaypointsContainer>().waypoints;
        Assert.All(enemies, e => Assert.Equal(waypoints[e.GetComponent<RCC_AICarController>().currentWaypoint].position, e.transform.position));
        Assert.Equal("Cars Destroyred : 0 / 2", TextOf("Hits"));
        foreach (var car in enemies)
        {
            int needed = car.GetComponent<EnemyTriggerScripts>().hitCount;
            // Each car draws its own hit count between 2 and 4.
            Assert.InRange(needed, 2, 4);
            // One hit short leaves the Body shown; the two hits that follow wreck the car and hide
            // Body, Siren and the hit label.
            for (int i = 1; i < needed; i++) Hit(car);
            Assert.True(car.transform.GetChild(0).gameObject.activeSelf);
            Hit(car);
            Hit(car);
            Assert.All(Enumerable.Range(0, 3), i => Assert.False(car.transform.GetChild(i).gameObject.activeSelf));
            Assert.False(car.GetComponent<RCC_CarControllerV3>().enabled || car.GetComponent<RCC_AICarController>().enabled);
            // The dialog appears only once the second car is wrecked.
            Assert.Equal(car == enemies[0], !Shown("LevelComplete"));
        }
        Assert.Equal("Cars Destroyred : 2 / 2", TextOf("Hits"));
        // Level 6 pays 150.
        Assert.Equal(150, PlayerPrefs.GetInt("TotalEarning"));
    }

    [Fact]
    public void ClockShowsMinutesThenSecondsThenTimesUp()
    {
        Play(2);
        // Play runs two frames, about 0.04 s, so the remaining 89.96 s of level 2 reads 1:29.
        Assert.Equal("1:29", TextOf("Time"));
        Engine.Run(30.5f);
        // After 30.5 s more, about 59.46 s remain, and under a minute the clock shows seconds
        // only.
        Assert.Equal("59Sec", TextOf("Time"));
        Assert.False(Shown("TimeUp"));
        // Another 60 s runs past zero: TimeUp shows and time stops.
        Engine.Run(60);
        Assert.True(Shown("TimeUp"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void WaterFailsTheLevelForEitherCar()
    {
        // Water fails level 1 whether the player or an enemy car touches it; each pass reloads the
        // level.
        foreach (var player in new[] { true, false })
        {
            Play(1);
            var car = player ? PlayerCar() : Enemies()[0];
            car.SendMessage("OnTriggerEnter", Find("Water").GetComponent<Collider>());
            Assert.True(Shown("LevelFailed"));
            Assert.Equal(0, Time.timeScale);
        }
    }

    [Fact]
    public void LevelButtonsPauseResumeRestartLeaveAndGoOn()
    {
        var game = Play(1);
        // Pause keeps timeScale just above 0, and Resume restores it to 1.
        game.PasueButtonClick();
        Assert.True(Shown("PauseMenu"));
        Assert.Equal(0.00001f, Time.timeScale);
        game.Resume();
        Assert.False(Shown("PauseMenu"));
        Assert.Equal(1, Time.timeScale);

        // Restart shows Loading and builds Main again with a new GameManager; Menu then loads
        // MainMenu the same way.
        game.Restart();
        Assert.True(Shown("Loading"));
        Engine.Frame();
        Assert.Equal("Main", Engine.scene);
        Assert.NotSame(game, GameManager.instance);
        GameManager.instance.Menu();
        Assert.True(Shown("Loading"));
        Engine.Frame();
        Assert.Equal("MainMenu", Engine.scene);

        // Next from level 9 loads level 10, whose six cars the HUD counts; completing that last
        // level hides Next.
        Play(9).NextButtonClick();
        Engine.Frame();
        Assert.Equal("Cars Destroyred : 0 / 6", TextOf("Hits"));
        GameManager.instance.LevelComplete();
        Assert.True(Shown("LevelComplete") && !Shown("Next"));
    }
}
