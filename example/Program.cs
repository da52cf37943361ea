/*
 * Builds the scenes, runs one frame, then reads commands from standard input until end of input or
 * quit, handing each to Command and printing the state after it. Command and Print both read
 * Engine.objects, so they see whatever the latest frame built or a script left active. Of the
 * commands, only back and wait run frames themselves; the rest call script methods or send
 * messages at once, so a scene change they request waits for the next back or wait. A command that
 * matches no case, fails its guard or throws FormatException prints the usage line.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The host's part: loads the Splash scene, runs frames and turns typed commands into the clicks,
// collisions and keys Unity would deliver, printing the screen after each command.
const string usage = "commands: click METHOD [ARG] | toggle Buttons|Tilt | back | hit [N] | water player | water enemy [N] | wait SECONDS | gizmos | quit";
// Register must run before the first Frame, which looks up the pending scene name in
// Engine.scenes.
Scenes.Register();
SceneManager.LoadScene("Splash");
// LoadScene only records the name; this frame builds Splash and runs its scripts' Awake, Start and
// first Update.
Engine.Frame();
Print();
string line;
// End of input (null) stops the loop like quit does; quit is matched after trimming, so "quit now"
// goes to Command and gets the usage line.
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
{
    // RemoveEmptyEntries lets words be separated by several spaces.
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    bool done;
    // The second word, or null, becomes arg so that each case's when guard can test it directly.
    try { done = Command(words, words.Length > 1 ? words[1] : null); }
    catch (FormatException) { done = false; }
    if (!done) Console.WriteLine(usage);
    Print();
}

static bool Command(string[] words, string arg)
{
    // Active enemy cars in creation order, so hit 1 means the first active EnemyCar; inactive ones
    // are skipped and the numbering closes up.
    var cars = Engine.objects.Where(o => o.activeInHierarchy && o.GetComponent<EnemyTriggerScripts>() != null).ToArray();
    var player = Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == "Player");
    // The last word as a number, else 1: "hit" gives 1, "water enemy 2" gives 2, and "water
    // player" gives 1, which then goes unused.
    int n = int.TryParse(words[^1], out int number) ? number : 1;
    switch (words[0])
    {
        case "click" when arg != null:
            var scripts = Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>());
            const BindingFlags own = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
            // DeclaredOnly matches only methods that the script's own class declares, so inherited
            // ones such as StartCoroutine or Invoke can't be clicked; the first active script that
            // has the method wins.
            var script = scripts.FirstOrDefault(s => s.GetType().GetMethod(arg, own) != null);
            var method = script?.GetType().GetMethod(arg, own);
            var parameters = method?.GetParameters();
            // A method with one parameter needs a third word; words beyond the ones needed are
            // ignored.
            if (method == null || parameters.Length > words.Length - 2) return false;
            // The word is converted with the invariant culture, so "click LevelButton 3" passes
            // the int 3 whatever the machine's locale.
            method.Invoke(script, parameters.Length == 0 ? null
                : new[] { Convert.ChangeType(words[2], parameters[0].ParameterType, CultureInfo.InvariantCulture) });
            return true;
        case "toggle" when arg == "Buttons" || arg == "Tilt":
            var menu = UnityEngine.Object.FindObjectOfType<MainMenuScript>();
            if (menu == null) return false;
            // Exactly one toggle ends up on before ToogleSwitch reads them.
            menu.butonToogle.isOn = arg == "Buttons";
            menu.tiltToogle.isOn = arg == "Tilt";
            menu.ToogleSwitch();
            return true;
        case "back":
            // Escape is held for exactly one frame, so Update code polling Input.GetKey sees it
            // once.
            Engine.keys.Add(KeyCode.Escape);
            Engine.Frame();
            Engine.keys.Remove(KeyCode.Escape);
            return true;
        // hit 0, or a number past the active cars, fails the guard and prints usage.
        case "hit" when player != null && n >= 1 && n <= cars.Length:
            // The Collision carries only the player object, the one field Collision has here.
            cars[n - 1].SendMessage("OnCollisionEnter", new Collision { gameObject = player });
            return true;
        // ElementAtOrDefault gives null for a number out of range, which fails the GameObject
        // pattern; car may be the player car despite its name.
        case "water" when (arg == "player" ? player : arg == "enemy" ? cars.ElementAtOrDefault(n - 1) : null) is GameObject car:
            // Players and enemy cars exist only in the Main scene, which also holds the Water
            // object, so First finds it once the guard has passed.
            car.SendMessage("OnTriggerEnter", Engine.objects.First(o => o.tag == "Water").GetComponent<Collider>());
            return true;
        // Engine.Run turns seconds into whole 0.02 s frames, so wait 1 runs 50 frames; at
        // timeScale 0.3 those 50 frames advance game time by 0.3 s.
        case "wait" when float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
            Engine.Run(seconds);
            return true;
        // Runs only when an active waypoint container exists; its gizmo drawing is written to the
        // console.
        case "gizmos" when UnityEngine.Object.FindObjectOfType<RCC_AIWaypointsContainer>() is { } waypoints:
            waypoints.gameObject.SendMessage("OnDrawGizmos");
            return true;
    }
    return false;
}

static void Print()
{
    // Starts from root objects; Show recurses, so each object is printed once, under its parent.
    foreach (var o in Engine.objects.Where(o => o.transform.parent == null)) Show(o.transform, "");
    // Keys never set read as 0; Invariant keeps the decimal point independent of the locale.
    Console.WriteLine(FormattableString.Invariant(
        $"[{Engine.scene}] timeScale {Time.timeScale} volume {AudioListener.volume} coins {PlayerPrefs.GetInt("TotalEarning")} unlocked level {PlayerPrefs.GetInt("UnlockedLevel")} accelerometer {RCC_Settings.Instance.useAccelerometerForSteering} steering wheel {RCC_Settings.Instance.useSteeringWheelForSteering}"));
}

static void Show(Transform t, string indent)
{
    // Checking activeSelf while descending from the roots skips an inactive object together with
    // its whole subtree, as activeInHierarchy would.
    if (!t.gameObject.activeSelf) return;
    var text = t.GetComponent<Text>();
    Console.WriteLine(indent + t.gameObject.name + (text != null ? ": " + text.text : ""));
    for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), indent + "  ");
}
