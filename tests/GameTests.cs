/*
 * Tests drive a simulated game through PlayerPrefs settings, engine frames and text steps, then
 * check the car, road, traffic, pickups and health. `Play` writes the lane and direction prefs
 * before the Game is built and stepped once, so each test starts from one frame of a game set up
 * that way. The constructor clears static flags and prefs that outlive a test instance, so no test
 * inherits another's failure, swipe mode or TimeBeat setting. `Run` hands step strings to
 * `Program.Step`. `Spawned` finds instantiated copies by name.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
    public GameTests()
    {
        // Static fields persist across test instances, so a failure or swipe flag set by an
        // earlier test would otherwise carry into this one.
        gamemanager.gamefailed = gamemanager.gamefinished = gamemanager.gamepaused = gamemanager.isswipe = false;
        HealthBar.Health = 100;
        PlayerPrefs.SetInt("NoOfLanes", 0);
        PlayerPrefs.SetInt("TwoWay", 0);
        PlayerPrefs.SetInt("TimeBeat", 0);
    }

    static Game Play(int lanes, int twoWay = 0)
    {
        PlayerPrefs.SetInt("NoOfLanes", lanes);
        PlayerPrefs.SetInt("TwoWay", twoWay);
        Game game = new Game();
        Engine.Frame();
        return game;
    }

    static void Run(string steps)
    {
        // Tokens split on single spaces, and each is run as soon as it is parsed, so a bad later
        // token is only met after the earlier ones have already acted.
        foreach (string step in steps.Split(' '))
        {
            Program.Step(step)();
        }
    }

    static Transform[] Spawned(string kind)
    {
        // Unity names `Instantiate` copies with a "(Clone)" suffix, so scene originals with the
        // same prefix are left out.
        return Object.FindObjectsOfType<Transform>().Where(t => t.name.StartsWith(kind) && t.name.EndsWith("(Clone)")).ToArray();
    }

    [Theory]
    [InlineData(0, "click:600 click:100", -3)]
    [InlineData(1, "click:600 click:600", 4)]
    [InlineData(1, "click:100 click:600", 0)]
    [InlineData(2, "click:600 click:100", -2)]
    [InlineData(2, "click:100 click:100 click:100", -5.5)]
    [InlineData(2, "click:600 click:600 click:600", 5.5)]
    public void ClicksSteerOneLaneAPress(int lanes, string clicks, float x)
    {
        Game game = Play(lanes);
        Run(clicks);
        // The 150 frames let the car settle before its x is compared within 0.05 of the row's
        // expected lane.
        Engine.Frames(150);
        Assert.Equal(x, game.car.transform.position.x, 0.05f);
    }

    [Fact]
    public void TextureShiftsWithTime()
    {
        Game game = Play(0);
        Material road = game.shifter.GetComponent<Renderer>().materials[0];
        Engine.Frames(9);
        Assert.Equal(0.2f, road.mainTextureOffset.x, 0.001f);
        // With smoothing off, the offset is expected to land exactly on the shift value rather
        // than keep growing.
        game.shifter.smooth = false;
        game.shifter.dt = 0.5f;
        game.shifter.shift = new Vector2(0.25f, 0);
        Engine.Frames(20);
        Assert.Equal(0.25f, road.mainTextureOffset.x, 0.001f);
    }

    [Fact]
    public void HeldPressMovesOneLaneAndAReleaseWithNoPhysicsStepFreesIt()
    {
        Game game = Play(2);
        Input.held = true;
        Input.mousePosition = new Vector3(600, 0, 0);
        Engine.Frames(50);
        // The release falls in a frame with time scale zero, which is the case the test name
        // describes. The later click must still move the car from 2 to -2, showing the held press
        // was freed.
        Time.timeScale = 0;
        Input.held = false;
        Engine.Frame();
        Time.timeScale = 1;
        Engine.Frames(150);
        Assert.Equal(2, game.car.transform.position.x, 0.05f);
        Run("click:100 150");
        Assert.Equal(-2, game.car.transform.position.x, 0.05f);
    }

    [Fact]
    public void SwipesSteerAndClicksDoNot()
    {
        Game game = Play(0);
        // The click at 700 falls between two swipes. The car still ends at -3, so in swipe mode
        // clicks must not steer and the small 30 swipe must not either.
        Run("gamemanager.isswipe=true swipe:-200 click:700 swipe:30 150");
        Assert.Equal(-3, game.car.transform.position.x, 0.05f);
        Run("swipe:300 150");
        Assert.Equal(3, game.car.transform.position.x, 0.05f);
    }

    [Fact]
    public void SpeedClimbsThenAFailureStopsTheCar()
    {
        Game game = Play(0);
        Engine.Frames(150);
        Assert.Equal(116, game.car.speed);
        // After 100 frames the game-over panel is still expected hidden, and 30 frames later the
        // car is stopped, kinematic and time is frozen.
        Run("gamemanager.gamefailed=true 100");
        Assert.False(game.gameOver.activeSelf);
        Run("30");
        Assert.Equal(0, game.car.speed);
        Assert.True(game.car.rigidbody.isKinematic);
        Assert.Equal(0, Time.timeScale);
        Assert.True(game.gameOver.activeSelf);
    }

    [Fact]
    public void RoadSectionsArePlacedAheadAndReused()
    {
        Game game = Play(0);
        // Collects the z of every section flagged as used, sorted ascending.
        float[] Used() => Object.FindObjectsOfType<Trackscript>().Where(t => t.isUsed).Select(t => t.transform.position.z).OrderBy(z => z).ToArray();
        while (game.car.transform.position.z < 480)
        {
            Engine.Frame();
        }
        Assert.Equal(new[] { 715.5f, 954f }, Used());
        Engine.Frames(3000);
        float[] used = Used();
        float z = game.car.transform.position.z;
        Assert.Equal(8, Object.FindObjectsOfType<Trackscript>().Length);
        // Sections are 238.5 apart: 715.5 is 3 of them and 954 is 4. The lead section must be more
        // than one length ahead of the car and more than 8 lengths past 954, which means sections
        // were reused.
        Assert.True(used.Last() > z + 238.5f && used.Last() > 954 + 8 * 238.5f);
        Assert.All(used, section => Assert.True(section >= z - 477 - 238.5f));
        // Consecutive used sections must form an unbroken run: 715.5 and 954 fit because 715.5 +
        // 238.5 = 954.
        Assert.Equal(used.Select((section, i) => used[0] + i * 238.5f), used);
    }

    [Theory]
    [InlineData(0, 0, "++--", "----", "road texture 2")]
    [InlineData(0, 1, "++--", "-+--", "road texture 2 t")]
    [InlineData(1, 1, "+++-", "--+-", "road texture 3 t")]
    [InlineData(2, 1, "++++", "--++", "road texture 4 t")]
    public void LanesChooseTrafficLinesAndRoadTexture(int lanes, int twoWay, string enabled, string reversed, string texture)
    {
        Game game = Play(lanes, twoWay);
        SingleLineTraffic[] lines = game.car.GetComponents<SingleLineTraffic>();
        // One character per `SingleLineTraffic` component, in `GetComponents` order. For example,
        // lanes 1 with two-way gives "+++-": three lines enabled, with only the third also
        // reversed ("--+-").
        Assert.Equal(enabled, string.Concat(lines.Select(l => l.enabled ? '+' : '-')));
        Assert.Equal(reversed, string.Concat(lines.Select(l => l.enabled && l.reverse ? '+' : '-')));
        Assert.Equal(texture, Resources.Load<Material>("Material/road texture").mainTexture.name);
    }

    [Fact]
    public void TrafficComesInEachLaneAheadAndOncomingInReversedLanes()
    {
        Game game = Play(1, 1);
        AlwaysForward[] cars;
        while ((cars = Object.FindObjectsOfType<AlwaysForward>()).Length == 0)
        {
            Engine.Frame();
        }
        Assert.Equal(new[] { -4f, 0, 4 }, cars.Select(c => c.transform.position.x).OrderBy(x => x));
        // Each car must appear about 100 ahead of the player, within 3.
        Assert.All(cars, c => Assert.Equal(game.car.transform.position.z + 100, c.transform.position.z, 3f));
        Assert.Equal(new[] { 4f }, cars.Where(c => c.reverse).Select(c => c.targetx));
        float[] before = cars.Select(c => c.transform.position.z).ToArray();
        Engine.Frames(10);
        // `Zip` pairs each car with its earlier z, so a car's z falls exactly when it is reversed.
        Assert.All(cars.Zip(before), c => Assert.Equal(c.First.reverse, c.First.transform.position.z < c.Second));
    }

    [Fact]
    public void TrafficKeepsComingAtTheDefaultDurationPast100Seconds()
    {
        Game game = Play(0);
        game.car.GetComponent<SingleLineTraffic>().duration = 10;
        // 5200 frames is 104 seconds at the 50 frames a second the pickup test assumes, which
        // carries traffic past the 100-second mark.
        Engine.Frames(5200);
        float newest = Object.FindObjectsOfType<AlwaysForward>().Where(c => c.targetx == -3).Max(c => c.transform.position.z);
        Assert.InRange(newest - game.car.transform.position.z, 90, 100);
    }

    [Theory]
    [InlineData(0, 0)]
    [InlineData(1, 1)]
    public void PickupsComeAfterTheirDurationsAheadInALane(int timeBeat, int bonuses)
    {
        PlayerPrefs.SetInt("TimeBeat", timeBeat);
        Play(1);
        string[] kinds = { "Coins", "Truck", "Magnet", "Turbo", "Shield" };
        foreach (string kind in kinds)
        {
            int due = kind == "Coins" ? 3 : kind == "Truck" ? 4 : kind == "Magnet" ? 5 : kind == "Turbo" ? 6 : 7;
            // Runs to two frames before the due second. For example, at 2.2 seconds elapsed with
            // Truck due at 4: 200 - 2 - 110 = 88 frames.
            Engine.Frames(due * 50 - 2 - (int)System.Math.Round(Time.timeSinceLevelLoad * 50));
            Assert.Empty(Spawned(kind));
            // Waits at most four more frames for the spawn, so a pickup that arrives late fails
            // the test.
            for (int frame = 0; frame < 4 && Spawned(kind).Length == 0; frame++)
            {
                Engine.Frame();
            }
            Transform pickup = Assert.Single(Spawned(kind));
            Assert.InRange(pickup.position.z - PlayerControll.currentWaypoint, 1000, 2000);
            Assert.Contains(pickup.position.x, new[] { -4f, 0, 4 });
        }
        Transform truck = Spawned("Truck")[0];
        Assert.Equal(65, truck.GetComponent<AlwaysForward>().Speed);
        Assert.True(Object.FindObjectsOfType<powerUpsScript>().All(p => p.enabled));
        Engine.Frames(60);
        // With TimeBeat set to 1, one bonus is expected 60 frames after the last pickup; with 0,
        // none is expected.
        Assert.Equal(bonuses, Spawned("Bonus").Length);
    }

    [Fact]
    public void HealthSliderFollowsHealthAndZeroStopsTime()
    {
        Game game = Play(0);
        Run("HealthBar.Health=40");
        Assert.Equal(40, game.health.myslider.value);
        // A health of 40 moves the slider without stopping time; only zero should freeze it.
        Assert.Equal(1, Time.timeScale);
        Run("HealthBar.Health=0");
        Assert.Equal(0, Time.timeScale);
    }
}
