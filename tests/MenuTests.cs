/*
 * Menu tests build a fresh Menu for each test instance and run one frame before any step. The step
 * names select the pressed button or page, and checks read panels, pictures, mode arrows, camera
 * and panel width. Test parallelization is disabled for the whole assembly because both test
 * classes share static engine time, PlayerPrefs and flags.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests
{
    /// <summary>
    /// The field initializer runs before the constructor body, so the menu exists before its first
    /// frame.
    /// </summary>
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
        // Each pair is a button step and the name of the only panel expected to be active
        // afterward. The names are joined, so any second active panel fails the check.
        string[] walk = { "PlayBtn Store", "StorePlay Mode", "ModeBack Store", "StoreBack Main", "HelpBtn Help", "HelpNo Main", "ExitBtn Exit", "ExitNo Main", "PlayBtn Store", "StorePlay Mode", "ModePlay Loading" };
        Assert.Equal("Main", string.Join(",", menu.panels.Where(p => p.activeSelf).Select(p => p.name)));
        foreach (string[] press in walk.Select(w => w.Split(' ')))
        {
            Run("GameManagerNew." + press[0]);
            Assert.Equal(press[1], string.Join(",", menu.panels.Where(p => p.activeSelf).Select(p => p.name)));
        }
        Run("GameManagerNew.ExitYes");
        // Confirming exit is expected to set the engine's quit flag.
        Assert.True(Engine.quit);
    }

    [Theory]
    [InlineData("GameManagerNew.PlayBtn", "Store")]
    [InlineData("GameManagerNew.HelpBtn", "SlideScript")]
    public void ArrowsPageThroughOnePictureAtATime(string open, string script)
    {
        Store store = menu.store;
        SlideScript help = menu.help;
        Run(open);
        string[] shown = { "0>", "<1>", "<2>", "<3", "<2>", "<1>", "0>" };
        string[] presses = { "StoreNext", "StoreNext", "StoreNext", "StorePrvious", "StorePrvious", "StorePrvious" };
        for (int i = 0; i < shown.Length; i++)
        {
            Assert.Equal(shown[i], script == "Store" ? Menu.Pictures(store.Storeimg, store.left, store.right) : Menu.Pictures(help.Storeimg, help.left, help.right));
            if (i < presses.Length)
            {
                // The help case reuses the Store press names on SlideScript, for example
                // "SlideScript.StoreNext". Three Next presses followed by three Prvious presses
                // must walk back to the first picture.
                Run(script + "." + presses[i]);
            }
        }
    }

    [Fact]
    public void ModeTogglesOneWayAndTwoWay()
    {
        Run("GameManagerNew.PlayBtn", "GameManagerNew.StorePlay", "ModeSelect.Nxt");
        Assert.True(menu.mode.TwoWay.activeSelf && menu.mode.Back.activeSelf);
        Assert.False(menu.mode.OneWay.activeSelf || menu.mode.Next.activeSelf);
        Run("ModeSelect.Bck");
        Assert.True(menu.mode.OneWay.activeSelf && menu.mode.Next.activeSelf);
        Assert.False(menu.mode.TwoWay.activeSelf || menu.mode.Back.activeSelf);
    }

    [Fact]
    public void CameraFollowsThePage()
    {
        Run("page:3", "200");
        Transform view = menu.menuCamera.transform;
        // After 200 frames on page 3, the fourth child is expected enlarged to 1.1 while the
        // others stay at 0.8.
        Assert.Equal(-328.5f, view.position.x, 0.01f);
        Assert.Equal(new[] { 0.8f, 0.8f, 0.8f, 1.1f, 0.8f }, Enumerable.Range(0, 5).Select(i => view.GetChild(i).localScale.x));
    }

    [Fact]
    public void PanelTakesItsChildrensWidthAfterHalfASecond()
    {
        Run("20");
        // The width is still 800 after 20 frames and becomes 1500 only after 10 more.
        Assert.Equal(800, menu.panel.rect.width);
        Run("10");
        Assert.Equal(1500, menu.panel.rect.width);
        Assert.Equal(400, menu.panel.offsetMin.x + menu.panel.pivot.x * menu.panel.rect.width);
    }

    [Theory]
    [InlineData("menu", "10", "Store.Nope")]
    [InlineData("menu", "page:two")]
    [InlineData("game", "NoOfLanes=2", "page:1")]
    [InlineData("game", "HealthBar.Health=full")]
    public void UnknownStepIsRefusedBeforeAnythingRuns(params string[] args)
    {
        // Unlike `Run`, `Main` must reject the bad last step before any step acts. Time since
        // level load staying at 0 shows that even "10" or "NoOfLanes=2" did not run.
        Assert.Equal(1, Program.Main(args));
        Assert.Equal(0, Time.timeSinceLevelLoad);
    }
}
