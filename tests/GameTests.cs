using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
    public GameTests()
    {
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
        foreach (string step in steps.Split(' '))
        {
            Program.Step(step)();
        }
    }

    static int Spawned(string kind)
    {
        return Object.FindObjectsOfType<Transform>().Count(t => t.name == kind + "(Clone)");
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
        Engine.Frames(150);
        Assert.Equal(x, game.car.transform.position.x, 0.05f);
    }

    [Fact]
    public void TruckLeavesTheTurboTimerAlone()
    {
        Play(0);
        Engine.Frames(350);
        Assert.Equal(1, Spawned("Turbo"));
    }

    [Fact]
    public void TextureShiftsWithTime()
    {
        Game game = Play(0);
        Material road = game.shifter.GetComponent<Renderer>().materials[0];
        Engine.Frames(9);
        Assert.Equal(0.2f, road.mainTextureOffset.x, 0.001f);
        game.shifter.smooth = false;
        game.shifter.dt = 0.5f;
        game.shifter.shift = new Vector2(0.25f, 0);
        Engine.Frames(20);
        Assert.Equal(0.25f, road.mainTextureOffset.x, 0.001f);
    }
}
