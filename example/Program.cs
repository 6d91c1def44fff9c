// The host's part for src's scripts on the UnityEngine stand-in: builds the two levels in code
// (engine scenes are not written), runs frames, takes clicks and keys from standard input, one
// command a line, and prints the screen.
using System;
using System.Globalization;
using UnityEngine;

CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Application.levels = new Action[] {Levels.MenuLevel, Levels.RaceLevel};
Application.LoadLevel(0);
// The first frame loads the menu, the next one draws it.
Engine.Run(2);
string line;
while (!Application.quit && (line = Console.ReadLine()) != null)
{
    var word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    switch (word.Length > 0 ? word[0] : "")
    {
        case "wait":
            Engine.RunSeconds(float.Parse(word[1]));
            break;
        case "click":
            Engine.Click(float.Parse(word[1]), float.Parse(word[2]));
            Engine.Run(1);
            break;
        case "key":
            Engine.ReleaseKey(word[1]);
            Engine.Run(1);
            break;
        case "look":
            Console.WriteLine("level " + Application.loadedLevel);
            GUI.lines.ForEach(Console.WriteLine);
            foreach (var obj in Engine.scene)
                if (obj.GetComponent<GUIText>() is {enabled: true} text)
                    Console.WriteLine($"GUIText \"{text.text}\"");
            Engine.DrawGizmos();
            Gizmos.lines.ForEach(Console.WriteLine);
            foreach (var obj in Engine.scene)
                Console.WriteLine($"{obj.name} at {obj.transform.position} yaw {obj.transform.rotation.eulerAngles.y:F0}");
            break;
        default:
            Console.WriteLine("unknown command: " + line);
            break;
    }
}
if (Application.quit)
    Console.WriteLine("the game quit");

public static class Levels
{
    /// <summary>Level 0: one object with the music, the main menu and the map menu.</summary>
    public static void MenuLevel()
    {
        var menu = new GameObject("menu");
        menu.AddComponent<AudioSource>();
        var main = menu.AddComponent<Menu>();
        main.logoTexture = new Texture2D {name = "logo"};
        main.teamLogoTexture = new Texture2D {name = "team logo"};
        // Nothing in src enables MapMenu, so the map menu shows first and "go back" leads to Menu.
        main.enabled = false;
        menu.AddComponent<MapMenu>().mapTexture = new Texture2D {name = "map"};
    }

    /// <summary>Level 1: the countdown, two racers on their courses, and a player who fires at a turtle.</summary>
    public static void RaceLevel()
    {
        var countdown = new GameObject("countdown").AddComponent<StartCountdown>();
        countdown.countMax = 3;
        countdown.guiCountDown = new GameObject("countdown text").AddComponent<GUIText>();
        countdown.guiGo = new GameObject("go text").AddComponent<GUIText>();

        // The AI racer drives up the z axis through the fruit, its two markers and the finish line.
        var racer = Box("AI racer", 0, 0, 2);
        racer.AddComponent<Rigidbody>();
        racer.AddComponent<AI>();
        racer.AddComponent<Collection>();
        Box("fruit", 0, 30, 4, true).AddComponent<Fruit_Rotate>().gameObject.AddComponent<FruitCollectible>();
        var first = Box("first marker", 0, 60, 10, true).AddComponent<WayPoints>();
        var second = Box("second marker", 0, 90, 10, true).AddComponent<WayPoints>();
        first.tag = second.tag = "Waypoints";
        first.isStart = true;
        first.next = second;
        second.next = first;
        Box("finish line", 0, 120, 10, true).tag = "Finish";

        // The AIWaypoint racer takes the power-up box, turns right near its turn waypoint, then meets a wall.
        var turn = Box("turn waypoint", -100, 20, 0).AddComponent<WayPoints>();
        turn.isRightTurn = true;
        var far = Box("far waypoint", 500, 0, 0).AddComponent<WayPoints>();
        racer = Box("AIWaypoint racer", -100, 0, 2);
        racer.AddComponent<Rigidbody>();
        // Slot 0 is filled with the racer itself on Awake.
        racer.AddComponent<AIWaypoint>().waypoint = new[] {null, turn.gameObject, far.gameObject};
        Box("power-up box", -95, 0, 1, true).AddComponent<PowerUp>().gameObject.AddComponent<Powerups>();
        Box("wall", -60, 0, 4).layer = LayerMask.NameToLayer("Bounds");

        // The player fires along its forward from the spawn point ahead of it at the turtle.
        var fireball = Engine.Prefab(Box("fireball", 0, 0, 1));
        fireball.AddComponent<Rigidbody>();
        fireball.AddComponent<FireballCollision>().explosion = Engine.Prefab(new GameObject("explosion"));
        Box("player", 100, 0, 0).AddComponent<Fireball>().fireballbullet = fireball.transform;
        Box("FireballSpawn", 100, 5, 0);
        Box("turtle", 100, 40, 4).layer = LayerMask.NameToLayer("Turtles");
    }

    /// <summary>An object at x, z with a box collider of that size, or none for size 0.</summary>
    public static GameObject Box(string name, float x, float z, float size, bool trigger = false)
    {
        var obj = new GameObject(name);
        obj.transform.position = new Vector3(x, 0, z);
        if (size == 0)
            return obj;
        var box = obj.AddComponent<Collider>();
        box.size = new Vector3(size, size, size);
        box.isTrigger = trigger;
        return obj;
    }
}
