/*
 * Tests build objects in an empty scene, advance time with Engine.Frame and Engine.Run, then check
 * rotations, velocities and gizmo lines. Each test starts from EmptyScene so objects left by an
 * earlier test cannot affect it. Printed captures console text, which is how the gizmo test reads
 * the lines drawn.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The scripts keep static state (instances, PlayerPrefs, Time), so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ScriptTests
{
    // Clears the objects of any earlier test by loading an empty scene.
    static void EmptyScene()
    {
        // Registers a scene with no objects so LoadScene has something to load; the frame lets the
        // load take effect, and timeScale is reset because a test may leave it changed.
        Engine.scenes["Empty"] = () => { };
        SceneManager.LoadScene("Empty");
        Engine.Frame();
        Time.timeScale = 1;
    }

    internal static string Printed(Action action)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        // The finally block puts the old writer back even if the action throws, so later output is
        // not swallowed.
        try { action(); } finally { Console.SetOut(console); }
        return output.ToString();
    }

    [Fact]
    public void RotateSpinsADegreeAFrameAndIsGoneAfterFiveSeconds()
    {
        EmptyScene();
        var marker = new GameObject("Marker").AddComponent<rotate>();
        Engine.Frame();
        // One degree per frame: 1 after the first frame, 2 after the second.
        Assert.Equal(1f, marker.transform.rotation.eulerAngles.y);
        Engine.Frame();
        Assert.Equal(2f, marker.transform.rotation.eulerAngles.y);
        Engine.Run(4.9f);
        // A destroyed Unity object tests false, so these two checks bracket the five-second
        // lifetime.
        Assert.True(marker.gameObject);
        Engine.Run(0.2f);
        Assert.False(marker.gameObject);
    }

    [Fact]
    public void CarsArePressedDownInProportionToTheirSpeed()
    {
        EmptyScene();
        LevelSelcectionScript.selectedLevelNumber = 6; // enemy cars of later levels need no GameManager to start
        var player = new GameObject("Player");
        player.AddComponent<PlayerTriggerController>().force = 5;
        var enemy = new GameObject("Enemy");
        var enemyScript = enemy.AddComponent<EnemyTriggerScripts>();
        enemyScript.force = 5;
        enemyScript.hitText = enemy.AddComponent<Text>();
        foreach (var car in new[] { player, enemy }) car.AddComponent<Rigidbody>().velocity = new Vector3(20, 0, 0);
        Engine.Frame();
        // Both cars have force 5 and speed 20, so they must reach the same downward velocity of
        // -0.04, within five decimals.
        Assert.Equal(-2 * 0.02f, player.GetComponent<Rigidbody>().velocity.y, 5);
        Assert.Equal(-2 * 0.02f, enemy.GetComponent<Rigidbody>().velocity.y, 5);
    }

    [Fact]
    public void WaypointGizmosCloseTheLoopFromThreeWaypointsOn()
    {
        foreach (var count in new[] { 2, 3 })
        {
            EmptyScene();
            var container = new GameObject("Waypoints").AddComponent<RCC_AIWaypointsContainer>();
            for (int i = 0; i < count; i++)
            {
                var waypoint = new GameObject("Waypoint" + i).transform;
                waypoint.position = new Vector3(10 * i, 0, 0);
                container.waypoints.Add(waypoint);
            }
            string drawn = Printed(() => container.gameObject.SendMessage("OnDrawGizmos"));
            // With three waypoints the last one sits at x = 20, so this is the line from it back
            // to the first waypoint at the origin.
            string closing = $"DrawLine {container.waypoints[count - 1].position} (0, 0, 0)";
            Assert.Equal(count == 3, drawn.Contains(closing));
            // The first segment is expected for both counts.
            Assert.Contains("DrawLine (0, 0, 0) (10, 0, 0)", drawn);
        }
    }
}
