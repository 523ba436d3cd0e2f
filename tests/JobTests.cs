/*
 * xUnit tests that drive a level-3 game through Game.Do and its Status line, or call UIData and
 * LevelManagers directly, then check the scene list, PlayerPrefs and the calls recorded on
 * UIData.s_jo. xUnit makes a new instance for each test, so the constructor builds a fresh scene
 * each time. Engine, PlayerPrefs and the UIData statics are shared static state, though, which is
 * why parallel runs are turned off and the constructor clears those statics first.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of shared/JOBS.md, then the rules they rest on; each builds level 3 (targets at 20, 40, 60 degrees).
public class JobTests {
    Game game;

    public JobTests()
    {
        UIData._Instance = null;
        UIData.s_jo = null;
        game = Game.Build(3);
    }

    GameObject Named(string name) => Engine.objects.SingleOrDefault(o => o.name == name);

    /// <summary>
    /// Ten frames at the 150 units per second measured below carry a bullet 30 units, well past the
    /// colliders placed 10 units out.
    /// </summary>
    string Shoot(float degrees)
    {
        game.Do("aim " + degrees);
        game.Do("fire");
        return game.Do("wait 0.2");
    }

    [Fact]
    public void ControlButtonCyclesModesAndButtons()
    {
        Assert.Contains("mode 1 [SteeringButton]", game.Do("control"));
        Assert.Contains("mode 2 [LeftRightButton]", game.Do("control"));
        Assert.Contains("mode 0 [MobileTiltButton LeftMove RightMove]", game.Do("control"));
        Assert.Contains("mode 1 [SteeringButton]", game.Do("control"));
    }

    [Fact]
    public void FireButtonPlaysShowsAndSpawnsOneBullet()
    {
        var console = new StringWriter();
        Console.SetOut(console);
        game.Do("aim -20");
        Assert.Contains("fire True  muzzle True  bullets 1", game.Do("fire"));
        Assert.True(game.fire.img2.activeSelf);
        Assert.Single(console.ToString().Split('\n'), l => l.Contains("gunshot"));
        var shot = Engine.Live<bullet>().Single().transform;
        Assert.Equal(game.fire.Fireside.transform.rotation, shot.rotation);
        Assert.Equal(game.fire.Fireside.transform.position, shot.position);
        // The muzzle image is still on after 3 frames (0.06 s) and off after 6 (0.12 s), while the
        // fire flag stays True until release.
        Assert.Contains("muzzle True", game.Do("wait 0.06"));
        Assert.Contains("fire True  muzzle False", game.Do("wait 0.06"));
        Assert.False(game.fire.img2.activeSelf);
        Assert.Contains("fire False", game.Do("release"));
    }

    [Fact]
    public void BulletFliesAlongItsUpAxisForTwoSeconds()
    {
        game.Do("aim -20");
        game.Do("fire");
        var shot = Engine.Live<bullet>().Single();
        game.Do("wait 1");
        // The fire point sits at the origin, so after 1 s at 150 units per second the bullet's
        // position should match this velocity vector.
        var way = Quaternion.Euler(0, -20, 0) * Vector3.forward * 150;
        Assert.True((shot.GetComponent<Rigidbody>().velocity - way).magnitude < 0.01f);
        Assert.True((shot.transform.position - way).magnitude < 0.1f);
        Assert.Contains("bullets 1", game.Do("wait 0.9"));
        Assert.Contains("bullets 0", game.Do("wait 0.2"));
    }

    [Fact]
    public void BulletImpactsSpawnTheirEffects()
    {
        // Hits on Road and traffic leave no bullet and an object named 456(Clone) within 3.5 units
        // of the struck collider, which is removed within 1 s.
        foreach (var (name, degrees) in new[] { ("Road", -45), ("Traffic", -90) })
        {
            Assert.Contains("bullets 0", Shoot(degrees));
            Assert.True((Named("456(Clone)").transform.position - Named(name).transform.position).magnitude < 3.5f);
            game.Do("wait 1");
            Assert.Null(Named("456(Clone)"));
        }
        // A BulletCollide hit keeps the bullet alive and puts a Flare clone exactly on the wall,
        // removed within 0.4 s.
        Assert.Contains("bullets 1", Shoot(-135));
        Assert.Equal(Named("Wall").transform.position, Named("Flare(Clone)").transform.position);
        game.Do("wait 0.4");
        Assert.Null(Named("Flare(Clone)"));
    }

    [Fact]
    public void ShootingEveryTargetClearsTheLevel()
    {
        Shoot(20);
        // After two hits only one object tagged Flesh is left in the scene list. The third hit
        // shows the panel and saves Level + 1, which is 4.
        Assert.Contains("count 2/3  complete False  unlocked 1", Shoot(40));
        Assert.False(Named("Target-1").activeSelf);
        Assert.Single(Engine.objects, o => o.tag == "Flesh");
        Assert.Contains("count 3/3  complete True  unlocked 4", Shoot(60));
    }

    [Fact]
    public void CountStartsAtZeroInEachLevel()
    {
        // A stale Count of 5 must not carry into the new level; Build's first frame runs
        // LevelManagers.Start, which sets it back to zero.
        LevelManagers.Count = 5;
        game = Game.Build(2);
        Assert.Contains("count 1/2", Shoot(20));
        Assert.Contains("count 2/2  complete True  unlocked 3", Shoot(40));
    }

    [Fact]
    public void CrosshairTurnsRedOnFleshAndStaysRed()
    {
        game.Do("aim -45");
        Assert.Contains("red False", game.Do("wait 0.02"));
        game.Do("aim 40");
        Assert.Contains("red True", game.Do("wait 0.02"));
        game.Do("aim 0");
        Assert.Contains("red True", game.Do("wait 0.02"));
    }

    [Fact]
    public void AdButtonsCallTheActivity()
    {
        foreach (var command in new[] { "ad", "video", "exitad", "banner", "hidebanner", "star", "quit" })
            game.Do(command);
        // exitad is the only command here that sends an argument, 2. Once s_jo is cleared, banner
        // and hidebanner pass silently while ad throws.
        Assert.Equal(new[] { "showAdInGame", "showVideoInGame", "exitGame 2", "showBannerInGame", "hideBannerInGame", "JavaStar", "QuitGame" },
            UIData.s_jo.calls);
        UIData.s_jo = null;
        game.Do("banner");
        game.Do("hidebanner");
        Assert.Throws<NullReferenceException>(() => game.Do("ad"));
    }

    [Fact]
    public void OnlyTheFirstUIDataStaysAndTheActivityIsLookedUpOnce()
    {
        var activity = UIData.s_jo;
        // A second UIData started in a later frame loses: its object leaves the scene, _Instance
        // stays the first one and s_jo is not fetched again.
        var copy = new GameObject("UIData").AddComponent<UIData>();
        Engine.Frame();
        Assert.Same(game.ui, UIData._Instance);
        Assert.DoesNotContain(copy.gameObject, Engine.objects);
        Assert.Same(activity, UIData.s_jo);
    }

    [Fact]
    public void RemoveAdsPurchaseStaysUnpaidUntilTheJavaSideReportsIt()
    {
        game.Do("buy removeads");
        // A success report for another product changes nothing. Only removeads sets showads to 1,
        // hides the banner and turns adsBtn off.
        game.ui.buysuccess("coins");
        Assert.Equal("startbuy removeads", UIData.s_jo.calls.Single());
        Assert.Equal(0, PlayerPrefs.GetInt("showads", 0));
        Assert.True(game.adsBtn.activeSelf);
        game.ui.buysuccess("removeads");
        Assert.Equal(1, PlayerPrefs.GetInt("showads", 0));
        Assert.Equal("hideBannerInGame", UIData.s_jo.calls.Last());
        Assert.False(game.adsBtn.activeSelf);
    }

    [Fact]
    public void RewardedVideoUnlocksTheNextLevelInTheSavedValue()
    {
        // viewsuccess adds one to the saved value whatever the level: 1 becomes 2, onComplete at
        // level 3 then raises it to 4, and a second viewsuccess makes it 5.
        game.ui.viewsuccess();
        Assert.Contains("unlocked 2", game.Status());
        LevelManagers.ls.onComplete();
        game.ui.viewsuccess();
        Assert.Contains("unlocked 5", game.Status());
    }

    [Fact]
    public void SwitchPaySetsTheSwitchAndRejectsText()
    {
        game.ui.SwitchPay("3");
        Assert.Equal(3, game.ui.Switch);
        Assert.Throws<FormatException>(() => game.ui.SwitchPay("on"));
    }

    [Fact]
    public void IsNewDayOnlyOnTheFirstCall()
    {
        Assert.True(UIData.isNewDay());
        Assert.False(UIData.isNewDay());
        Assert.Contains(DateTime.Now.ToLongDateString(), PlayerPrefs.GetString("AllDay"));
    }

    [Fact]
    public void ProbabilityAtItsBounds()
    {
        for (int i = 0; i < 1000; i++)
        {
            // Over 1000 draws, 1 never passes and 101 always does.
            Assert.False(game.ui.Probability(1));
            Assert.True(game.ui.Probability(101));
        }
    }
}
