using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Levels;

// The engine is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    /// <summary>
    /// Output from the scripts, and every exception that Send or Step prints as "TypeName:
    /// message", collects here so that a test can search it.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    public JobTests()
    {
        Engine.Clear();
        Console.SetOut(output);
        Application.quit = false;
        // The scripts' static fields outlive a test, so moveable and the start waypoint are put
        // back by hand.
        AI.moveable = AIWaypoint.moveable = false;
        WayPoints.start = null;
    }

    [Theory]
    [InlineData(3, "3", "2", "1", "GO!", "")]
    [InlineData(0, "GO!", "")]
    public void Countdown_shows_each_number_for_a_second_then_GO_for_a_second(int countMax, params string[] shown)
    {
        var countdown = new GameObject("countdown").AddComponent<StartCountdown>();
        countdown.countMax = countMax;
        countdown.guiCountDown = new GameObject("count").AddComponent<GUIText>();
        countdown.guiGo = new GameObject("go").AddComponent<GUIText>();
        // One frame runs Awake and Start; after that, each expected text is read and then 60
        // frames, one second at 1/60 s, pass.
        Engine.Run(1);
        foreach (var text in shown)
        {
            // Whichever GUIText is enabled is what shows; with both disabled the expected text is
            // empty, as after GO! has had its second.
            Assert.Equal(text, countdown.guiCountDown.enabled ? countdown.guiCountDown.text : countdown.guiGo.enabled ? countdown.guiGo.text : "");
            Engine.Run(60);
        }
    }

    [Fact]
    public void Fruit_turns_half_a_turn_a_second_about_up_and_a_power_up_also_tumbles()
    {
        var fruit = new GameObject("fruit").AddComponent<Fruit_Rotate>();
        var powerUp = new GameObject("power-up").AddComponent<PowerUp>();
        Engine.Run(30);
        // 30 frames are half a second, so half a turn a second gives 90 degrees of yaw; a forward
        // with no y part shows that the fruit turns only about up.
        Assert.Equal(90, fruit.transform.rotation.eulerAngles.y, 1);
        Assert.Equal(0, fruit.transform.forward.y, 3);
        Assert.True(Math.Abs(powerUp.transform.forward.y) > 0.1f);
    }

    /// <summary>
    /// Level 1 becomes an empty object, so a start click only changes loadedLevel. The first frame
    /// empties the scene and builds the menu at its end; the second wakes, starts and draws it.
    /// </summary>
    static GameObject LoadMenu()
    {
        Application.levels = new Action[] {MenuLevel, () => new GameObject("race")};
        Application.LoadLevel(0);
        Engine.Run(2);
        return GameObject.Find("menu");
    }

    /// <summary>
    /// GUI.Button sees a queued click only in the next frame's OnGUI, so exactly one frame is run
    /// after it.
    /// </summary>
    static void Click(float x, float y)
    {
        Engine.Click(x, y);
        Engine.Run(1);
    }

    [Fact]
    public void Menu_plays_its_music_and_its_buttons_quit_and_start_the_game()
    {
        Assert.True(LoadMenu().GetComponent<AudioSource>().isPlaying);
        Click(600, 320); // go back
        // The quit flag does not stop the engine, so the later start click still loads level 1 at
        // the end of its frame.
        Click(500, 600);
        Assert.True(Application.quit);
        Click(500, 550);
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void MapMenu_starts_the_level_or_hands_back_to_the_menu()
    {
        var menu = LoadMenu();
        // A click at (10, 10) hits no button, so the level stays 0 and MapMenu stays enabled.
        Click(10, 10);
        Assert.Equal(0, Application.loadedLevel);
        Assert.True(menu.GetComponent<MapMenu>().enabled);
        Click(600, 320);
        // Menu, enabled during the click frame, first starts and draws in this extra frame; only
        // then does GUI.lines hold its buttons and none of MapMenu's.
        Engine.Run(1);
        Assert.True(menu.GetComponent<Menu>().enabled);
        Assert.False(menu.GetComponent<MapMenu>().enabled);
        Assert.Contains(GUI.lines, line => line.Contains("Start game"));
        Assert.DoesNotContain(GUI.lines, line => line.Contains("go back"));
        LoadMenu();
        Click(400, 320);
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void AI_waits_three_seconds_then_drives_along_its_forward_through_the_chain()
    {
        var first = Box("first", 30, 0, 10, true).AddComponent<WayPoints>();
        var second = Box("second", 60, 0, 10, true).AddComponent<WayPoints>();
        first.tag = second.tag = "Waypoints";
        first.isStart = true;
        first.next = second;
        second.next = first;
        var racer = Box("racer", 0, 0, 2);
        racer.AddComponent<Rigidbody>();
        racer.AddComponent<AI>().num_of_fruits = 3;
        // Yaw 90 turns the racer's forward to +x, towards the markers at x 30 and 60.
        racer.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
        Engine.RunSeconds(3);
        Engine.Run(1);
        // After 181 frames x is still 0 and the next frame moves it 0.1, which pins the exact
        // frame in which driving starts.
        Assert.Equal(0, racer.transform.position.x);
        Engine.Run(1);
        Assert.Equal(0.1f, racer.transform.position.x, 3);
        Engine.RunSeconds(10);
        Assert.DoesNotContain("Exception", output.ToString());
        // The target switches from the first marker to the next between x 24 and 24.1, six units
        // before the first marker at x 30.
        Assert.Equal(first.transform.position, first.CalculateTargetPosition(new Vector3(24, 0, 0)));
        Assert.Equal(second.transform.position, first.CalculateTargetPosition(new Vector3(24.1f, 0, 0)));
    }

    [Theory]
    [InlineData(true, 90)]
    [InlineData(false, 270)]
    public void AIWaypoint_turns_a_second_after_nearing_a_turn(bool right, float yaw)
    {
        var turn = Box("turn", 0, 30, 0).AddComponent<WayPoints>();
        turn.isRightTurn = right;
        turn.isLeftTurn = !right;
        var racer = Box("racer", 0, 0, 2);
        racer.AddComponent<Rigidbody>();
        // The far waypoint at z 1000 leaves a target straight ahead of the racer.
        racer.AddComponent<AIWaypoint>().waypoint = new[] {null, turn.gameObject, Box("far", 0, 1000, 0).AddComponent<WayPoints>().gameObject};
        Engine.RunSeconds(3);
        // At 3 s the racer is still at z 0; at 4 s it is past z 60, well beyond the turn at z 30,
        // but has not yet turned. Half a second later its yaw is 90 for a right turn and 270 for a
        // left one, because eulerAngles gives -90 as 270.
        Assert.Equal(0, racer.transform.position.z);
        Engine.RunSeconds(1);
        Assert.True(racer.transform.position.z > 60);
        Assert.Equal(0, racer.transform.rotation.eulerAngles.y, 1);
        Engine.RunSeconds(0.5f);
        Assert.Equal(yaw, racer.transform.rotation.eulerAngles.y, 1);
    }

    [Fact]
    public void AIWaypoint_takes_wallSpeed_while_touching_a_Bounds_wall()
    {
        var racer = Box("racer", 0, 0, 2);
        racer.AddComponent<Rigidbody>();
        var ai = racer.AddComponent<AIWaypoint>();
        ai.waypoint = new GameObject[1];
        // The 4-unit wall at the racer's spot overlaps its 2-unit box, and the racer has a
        // Rigidbody, so the first frame sends OnCollisionEnter after Awake and Start.
        var wall = Box("wall", 0, 0, 4);
        wall.layer = LayerMask.NameToLayer("Bounds");
        Engine.Run(1);
        Assert.Equal(ai.wallSpeed, ai.forwardSpeed);
        // With the wall 100 away the overlap ends, so the next frame sends OnCollisionExit.
        wall.transform.position = new Vector3(0, 0, 100);
        Engine.Run(1);
        Assert.Equal(5, ai.forwardSpeed);
    }

    [Fact]
    public void Releasing_F_fires_one_fireball_from_the_spawn_along_the_shooters_forward()
    {
        var prefab = Engine.Prefab(Box("fireball", 0, 0, 1));
        prefab.AddComponent<Rigidbody>();
        var shooter = Box("player", 0, 0, 0);
        shooter.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
        shooter.AddComponent<Fireball>().fireballbullet = prefab.transform;
        Box("FireballSpawn", 0, 5, 0);
        // Ten frames with no key fire nothing; the template is a prefab, so Find sees only clones.
        Engine.Run(10);
        Assert.Null(GameObject.Find("fireball(Clone)"));
        Engine.ReleaseKey("f");
        Engine.Run(1);
        var fireball = GameObject.Find("fireball(Clone)");
        // The clone starts at the spawn's z of 5 and moves along +x. A key release lasts one
        // frame, so Single proves that a single fireball is fired.
        Assert.Equal(5, fireball.transform.position.z, 3);
        Engine.Run(1);
        Assert.True(fireball.transform.position.x > 2);
        Assert.Single(Engine.scene, obj => obj.name == "fireball(Clone)");
    }

    [Theory]
    [InlineData("Bounds", true)]
    [InlineData("Turtles", true)]
    [InlineData("Default", false)]
    public void A_fireball_explodes_on_walls_and_turtles_only(string layer, bool explodes)
    {
        var fireball = Box("fireball", 0, 0, 1);
        fireball.AddComponent<Rigidbody>().velocity = new Vector3(0, 0, 60);
        fireball.AddComponent<FireballCollision>().explosion = Engine.Prefab(new GameObject("explosion"));
        // The fireball moves 1 a frame, so it reaches z 2 in the second frame; boxes of size 1 and
        // 2 overlap when their centres are less than 1.5 apart.
        Box("target", 0, 3, 2).layer = LayerMask.NameToLayer(layer);
        Engine.Run(5);
        // A destroyed object converts to false, so !fireball is true once the fireball is gone.
        Assert.Equal(explodes, !fireball);
        Assert.Equal(explodes, GameObject.Find("explosion(Clone)") != null);
        Engine.RunSeconds(1);
        Assert.Null(GameObject.Find("explosion(Clone)"));
    }

    static bool[] Entered<T>() where T : MonoBehaviour, new()
    {
        // A racer with a Rigidbody and T sits on three trigger boxes tagged Untagged, Finish and
        // Waypoints; one frame of OnTriggerEnter passes, and the result tells which boxes still
        // exist.
        Box("racer", 0, 0, 2).AddComponent<Rigidbody>().gameObject.AddComponent<T>();
        var items = new[] {"Untagged", "Finish", "Waypoints"}.Select(tag => Box(tag, 0, 0, 1, true)).ToArray();
        foreach (var item in items)
            item.tag = item.name;
        Engine.Run(1);
        return items.Select(item => (bool) item).ToArray();
    }

    [Fact]
    public void Collection_destroys_what_it_enters_but_course_markers()
    {
        // Only the untagged box is destroyed.
        Assert.Equal(new[] {false, true, true}, Entered<Collection>());
    }

    [Fact]
    public void A_power_up_is_collected_by_what_enters_it()
    {
        var racer = Box("racer", 0, 0, 2).AddComponent<Rigidbody>();
        var powerUp = Box("power-up", 0, 0, 1, true).AddComponent<Powerups>();
        Engine.Run(1);
        // The power-up is gone and the racer remains.
        Assert.Equal((false, true), ((bool) powerUp, (bool) racer));
    }
}
