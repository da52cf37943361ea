/*
 * Register maps the three scene names that LoadScene may use to builder methods, and Engine.Frame
 * calls the matching builder after destroying the previous scene's objects. Each builder makes
 * objects through Make, which adds them to Engine.objects, then fills the scripts' fields the way
 * the inspector would. The scripts' Awake and Start run after the builder returns, in the same
 * frame, so every field is set by then. Objects made inactive, such as panels and dialogs, stay
 * out of the frame loop until a script calls SetActive(true) on them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The game's three scenes, built from GameObjects and the real scripts with the inspector values
// the scripts read, since engine scenes are not written here.
public static class Scenes
{
    /// <summary>
    /// The scene called Main is built by Game.
    /// </summary>
    public static void Register()
    {
        Engine.scenes["Splash"] = Splash;
        Engine.scenes["MainMenu"] = MainMenu;
        Engine.scenes["Main"] = Game;
    }

    /// <summary>
    /// parent may be any component; its object's transform becomes the parent, and null makes a
    /// root. A new object starts active, so SetActive here never wakes scripts during building.
    /// </summary>
    static GameObject Make(string name, Component parent = null, bool active = true)
    {
        var o = new GameObject(name);
        o.transform.SetParent(parent?.transform);
        o.SetActive(active);
        return o;
    }

    static Text Label(string name, Component parent = null, bool active = true) =>
        Make(name, parent, active).AddComponent<Text>();

    /// <summary>
    /// Names are numbered from 1: Many("Car", 3) gives Car1, Car2 and Car3, the names the tests
    /// look for.
    /// </summary>
    static GameObject[] Many(string name, int count, Component parent = null, bool active = true) =>
        Enumerable.Range(1, count).Select(i => Make(name + i, parent, active)).ToArray();

    static void Splash()
    {
        var splash = Make("Splash").AddComponent<Spash>();
        // The tests expect the menu scene after about 3 seconds and not at 2.9.
        splash.timeToWait = 3;
        splash.levelName = "MainMenu";
    }

    static void MainMenu()
    {
        var menu = Make("MainMenu").AddComponent<MainMenuScript>();
        menu.butonToogle = Make("Buttons", menu).AddComponent<Toggle>();
        // Buttons starts on and Tilt off.
        menu.butonToogle.isOn = true;
        menu.tiltToogle = Make("Tilt", menu).AddComponent<Toggle>();
        menu.exitDialog = Make("ExitDialog", null, false);

        // The vehicle panel and the menu hold references to each other, so each can hide itself
        // and show the other.
        var cars = Make("VehicleSelection", null, false).AddComponent<VehcileSelectionScript>();
        menu.vehcicleSelectionPanel = cars.gameObject;
        cars.mainMenuPanel = menu.gameObject;
        cars.vehciles = Many("Car", 3, cars);
        cars.specBars = Many("Specs", 3, cars);
        // Prices line up with Car1 to Car3; the tests expect Car1 to show as Owned and Car2 at
        // $300.
        cars.vehiclePrices = new[] { 0, 300, 1200 };
        cars.buyButton = Make("BuyButton", cars);
        cars.lockedImage = Make("Locked", cars);
        cars.totalEarningText = Label("Earnings", cars);
        cars.carPriceText = Label("Price", cars);
        cars.unlockDialog = Make("UnlockDialog", cars, false);
        cars.insufficientcashDialog = Make("InsufficientCash", cars, false);

        var levels = Make("LevelSelection", null, false).AddComponent<LevelSelcectionScript>();
        cars.levelSelevtinoPanel = levels.gameObject;
        levels.vehcileSelectionpanel = cars.gameObject;
        levels.levelButton = Many("Level", 10, levels);
        // Each level button gets a Lock object as its first child; the tests read GetChild(0) to
        // tell which levels are locked.
        foreach (var button in levels.levelButton) Make("Lock", button.transform);
        levels.unlockedFirstDialog = Make("UnlockLevelFirst", levels, false);
        // Both selection scripts share one Loading object.
        cars.loading = levels.loading = Make("Loading", null, false);
    }

    static void Game()
    {
        var game = Make("GameManager").AddComponent<GameManager>();
        game.levelHits = new[] { 2, 3, 4, 5, 6, 2, 3, 4, 5, 6 }; // levels 1-5 hits, 6-10 cars
        // Both fields hold the same array, so a change to one shows in the other; level 9's entry
        // of 6 matches the six enemy cars made below.
        game.levelCars = game.levelHits;
        // Seconds per level; level 2's 90 s is what the clock test sees as 1:29.
        game.levelTime = new float[] { 60, 90, 120, 150, 180, 120, 150, 180, 210, 240 };

        // All three player cars start inactive; the tests expect exactly one to be active in play,
        // the one chosen in car selection.
        game.playerCars = Many("PlayerCar", 3, null, false);
        foreach (var car in game.playerCars)
        {
            car.tag = "Player";
            car.AddComponent<Rigidbody>();
            car.AddComponent<PlayerTriggerController>().force = 5;
            car.AddComponent<RCC_CarControllerV3>();
        }
        // Six enemies, the largest entry in levelCars.
        game.enemyCars = Many("EnemyCar", 6, null, false);
        foreach (var car in game.enemyCars)
        {
            car.AddComponent<Rigidbody>();
            var enemy = car.AddComponent<EnemyTriggerScripts>();
            enemy.force = 5;
            enemy.partilces = car.AddComponent<ParticleSystem>();
            car.AddComponent<RCC_CarControllerV3>();
            car.AddComponent<RCC_AICarController>();
            // Body, Siren and CarHits become children 0, 1 and 2, the indexes the tests use.
            Make("Body", car.transform);
            Make("Siren", car.transform);
            enemy.hitText = Label("CarHits", car.transform);
        }
        // Spawn points take Place indexes 0 to 2: (0, 0, 0), (100, 0, 50) and (200, 0, 100).
        game.playerCarSpawnPoints = Many("SpawnPoint", 3).Select((o, i) => Place(o, i)).ToArray();
        game.heli = Make("Heli");
        var waypoints = Make("Waypoints").AddComponent<RCC_AIWaypointsContainer>();
        // Waypoints take indexes 10 to 13, from (1000, 0, 500) onward, so none coincides with a
        // spawn point.
        waypoints.waypoints = Many("Waypoint", 4, waypoints).Select((o, i) => Place(o, 10 + i)).ToList();
        Make("Camera").AddComponent<RCC_Camera>();
        var water = Make("Water");
        water.tag = "Water";
        // This collider is what the tests and the water command pass to OnTriggerEnter.
        water.AddComponent<Collider>();

        game.hitText = Label("Hits");
        game.timeText = Label("Time");
        game.pasuePanel = Make("PauseMenu", null, false);
        game.loading = Make("Loading", null, false);
        game.levelFialedDialog = Make("LevelFailed", null, false);
        game.levelTimeUp = Make("TimeUp", null, false);
        game.objectIveText = Label("Objective", null, false);
        // The objective label and levelObjective are the same object.
        game.levelObjective = game.objectIveText.gameObject;
        game.levelCompleteDialog = Make("LevelComplete", null, false);
        // Next sits in LevelComplete/Buttons; the tests expect it hidden after the last level.
        Make("Next", Make("Buttons", game.levelCompleteDialog.transform).transform);
        game.levelCompleteTime = Label("CompleteTime", game.levelCompleteDialog.transform);
        Make("Marker").AddComponent<rotate>();
    }

    /// <summary>
    /// Position (100i, 0, 50i) and a yaw of 30i degrees: i = 2 gives (200, 0, 100) and 60 degrees.
    /// </summary>
    static Transform Place(GameObject o, int i)
    {
        o.transform.position = new Vector3(100 * i, 0, 50 * i);
        // rotation is a field of the Transform class, so this writes into the stored Quaternion
        // rather than into a copy.
        o.transform.rotation.eulerAngles = new Vector3(0, 30 * i, 0);
        return o.transform;
    }
}
