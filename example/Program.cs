// The host's part, which Unity plays in the game: builds level N's scene in code with the real scripts and the
// stand-ins of stubs/, then turns typed commands into the calls that the game's buttons make.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Levels outside 2 to 10 are refused. Level 11 or higher would index past the ten CountTexts slots
// that Build allocates, because level N uses slot N - 1.
if (args.Length < 1 || !int.TryParse(args[0], out int level) || level < 2 || level > 10)
{
    Console.WriteLine("usage: dotnet run --project example -- N   (N: the level, 2 to 10)");
    return 1;
}
var game = Game.Build(level);
Console.WriteLine(game.Status());
string line;
while ((line = Console.ReadLine()) != null)
    Console.WriteLine(game.Do(line));
return 0;

public class Game {
    public ControlChangebtn control;
    public RCC_MobileButtons rcc;
    public FireButton fire;
    public HitMarkColor hitMark;
    public LevelManagers manager;
    public UIData ui;
    public GameObject adsBtn;

    /// <summary>
    /// The stub's GameObject constructor lists every object in Engine.objects. An object made
    /// inactive, or placed under an inactive parent, stays listed, but Engine.Live skips it, so it
    /// gets no frames, collisions or raycast hits.
    /// </summary>
    static GameObject Make(string name, bool active = true, Transform parent = null)
    {
        var o = new GameObject(name);
        o.SetActive(active);
        o.transform.parent = parent;
        return o;
    }

    // A collider tagged tag, 10 units from the gun at that angle.
    static void Place(string name, string tag, float degrees, Transform parent = null)
    {
        var o = Make(name, true, parent);
        o.tag = tag;
        // Turning forward (0, 0, 10) about y moves it toward +x for positive angles. For example,
        // 20 gives about (3.42, 0, 9.40), 90 gives (10, 0, 0) and -90 gives (-10, 0, 0).
        o.transform.position = Quaternion.Euler(0, degrees, 0) * Vector3.forward * 10;
        o.AddComponent<Collider>();
    }

    // Target i (1 to N) stands at 20 * i degrees; Roads at -45, traffic at -90, BulletCollide at -135.
    public static Game Build(int level)
    {
        // Reset empties the scene list, timers and PlayerPrefs, so a second Build starts from
        // nothing.
        Engine.Reset();
        var g = new Game();
        Make("Car_Texture");
        g.rcc = Make("RCC_MobileButtons").AddComponent<RCC_MobileButtons>();
        g.control = Make("ControlChangebtn").AddComponent<ControlChangebtn>();
        g.control.SteeringButton = Make("SteeringButton", false);
        g.control.LeftRightButton = Make("LeftRightButton");
        g.control.MobileTiltButton = Make("MobileTiltButton", false);
        g.control.LeftMove = Make("LeftMove", false);
        g.control.RightMove = Make("RightMove", false);

        var gun = Make("FireButton");
        g.fire = gun.AddComponent<FireButton>();
        g.fire.FiringButton = gun.AddComponent<Button>();
        g.fire.Fireside = Make("FirePoint");
        g.fire.img1 = Make("Muzzle1", false);
        g.fire.img2 = Make("Muzzle2", false);
        g.fire.gunsound = new AudioClip { name = "gunshot" };
        g.fire.gun = gun.AddComponent<AudioSource>();
        // Engine.Prefab keeps the bullet and flare templates out of the scene list, so they get no
        // frames themselves; only their clones move and collide.
        g.fire.BulletPrefeb = Engine.Prefab("Bullet");
        g.fire.BulletPrefeb.AddComponent<Rigidbody>();
        g.fire.BulletPrefeb.AddComponent<Collider>();
        g.fire.BulletPrefeb.AddComponent<bullet>().flare = Engine.Prefab("Flare");
        g.hitMark = Make("Crosshair").AddComponent<HitMarkColor>();
        g.hitMark.crossair = g.hitMark.gameObject.AddComponent<Image>();

        for (int i = 1; i <= level; i++)
            Place("Flesh", "Flesh", 20 * i, Make("Body", true, Make("Target-" + i).transform).transform);
        Place("Road", "Roads", -45);
        Place("Traffic", "traffic", -90);
        Place("Wall", "BulletCollide", -135);

        var count = Make("Level-" + level + "Text").AddComponent<Text>();
        count.gameObject.tag = "Count";
        count.text = "0/" + level;
        g.manager = Make("LevelManagers").AddComponent<LevelManagers>();
        g.manager.Level = level;
        g.manager.CountTexts = new Text[10];
        g.manager.CountTexts[level - 1] = count;
        g.manager.CompletePanel = Make("LevelComplete", false);

        g.ui = Make("UIData").AddComponent<UIData>();
        Make("Menu");
        g.adsBtn = Make("adsBtn");
        Make("Script").AddComponent<LevelSelection>();
        // Aiming first points the gun at 0 degrees. The single frame then runs Awake and Start on
        // every live component, so the first Status already shows time 0.02.
        g.Do("aim 0");
        Engine.Frame();
        return g;
    }

    public string Do(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float value = 0;
        // When the second word is absent or is not a float, value stays 0 and number stays false,
        // which sends aim and wait to the default reply.
        bool number = words.Length > 1 && float.TryParse(words[1], out value);
        switch (words.FirstOrDefault())
        {
            case "aim" when number:
                // Euler(90, value, 0) turns the fire point's up axis (0, 1, 0) onto forward and
                // then by value about y, so it points where Place would put an object at that
                // angle. The crosshair's forward gets the same heading.
                fire.Fireside.transform.rotation = Quaternion.Euler(90, value, 0);
                hitMark.transform.rotation = Quaternion.Euler(0, value, 0);
                break;
            // This runs round(value / 0.02) frames, so wait 0.2 is 10 frames and wait 0.005 is
            // none.
            case "wait" when number: Engine.Run(value); break;
            case "fire": fire.BulletFireDown(); break;
            case "release": fire.BulletFireUp(); break;
            case "control": control.ChangeControl(); break;
            case "ad": ui.ShowAd(); break;
            case "video": ui.ShowAdXX(); break;
            case "exitad": ui.ShowAdZS(); break;
            case "banner": ui.ShowAdBN(); break;
            case "hidebanner": ui.hideAdBN(); break;
            case "star": ui.UnityStar(); break;
            case "quit": ui.QuitGame(); break;
            case "buy" when words.Length > 1: ui.buyshow(words[1]); break;
            default: return "unknown command, or its number or product missing: " + line;
        }
        return Status();
    }

    public string Status()
    {
        var shown = new[] { control.SteeringButton, control.LeftRightButton, control.MobileTiltButton, control.LeftMove, control.RightMove };
        // red holds only when the color equals Color.red field for field: r 1, g 0, b 0, a 1.
        // unlocked reads 1 when nothing has been saved.
        return $"time {Engine.time:0.00}  mode {rcc.mode} [{string.Join(" ", shown.Where(b => b.activeSelf).Select(b => b.name))}]"
            + $"  fire {FireButton.fire}  muzzle {fire.img1.activeSelf}  bullets {Engine.Live<bullet>().Count}"
            + $"  count {manager.CountTexts[manager.Level - 1].text}  complete {manager.CompletePanel.activeSelf}"
            + $"  unlocked {PlayerPrefs.GetInt("UnlockedLevels", 1)}  red {hitMark.crossair.color.Equals(Color.red)}";
    }
}
