using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests
{
    Menu menu = new Menu();

    public MenuTests()
    {
        Engine.Frame();
    }

    static void Run(params string[] steps)
    {
        foreach (string step in steps)
        {
            Program.Step(step)();
        }
    }

    [Fact]
    public void PanelsFollowTheButtons()
    {
        string[] walk = { "PlayBtn Store", "StorePlay Mode", "ModeBack Store", "StoreBack Main", "HelpBtn Help", "HelpNo Main", "ExitBtn Exit", "ExitNo Main", "PlayBtn Store", "StorePlay Mode", "ModePlay Loading" };
        Assert.Equal("Main", string.Join(",", menu.panels.Where(p => p.activeSelf).Select(p => p.name)));
        foreach (string[] press in walk.Select(w => w.Split(' ')))
        {
            Run("GameManagerNew." + press[0]);
            Assert.Equal(press[1], string.Join(",", menu.panels.Where(p => p.activeSelf).Select(p => p.name)));
        }
        Run("GameManagerNew.ExitYes");
        Assert.True(Engine.quit);
    }
}
