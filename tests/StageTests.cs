/*
 * Plays each stage from level 1 to level 9 by loading it through Play.Level, feeding a script of
 * down, move, up, tap and wait commands, and then checking scene objects and the trace of engine
 * events. Play.More adds commands to the same run, so checks can sit between steps of one
 * playthrough. Ordered checks go through Play.InOrder, which allows other trace lines between the
 * expected ones. GameManager.Instance keeps carColor across level loads, so some tests set it
 * before loading a stage, and CarColourTests reads it at a later level.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class Stage1IronTests
{
    /// <summary>
    /// Range starts at 15, so Pieces(13) drags ironpc15 through ironpc27, each to the same spot at
    /// -2.4, 0.3, with a 0.6 second wait after each drop.
    /// </summary>
    static string Pieces(int count) =>
        string.Concat(Enumerable.Range(15, count).Select(i => $"down ironpc{i}\nmove -2.4 0.3\nup\nwait 0.6\n"));

    /// <summary>
    /// Holds the pan over the bowl for 0.6 seconds, then carries it to 2, 1 and lets go. The
    /// playthrough asserts meltiron at scale 0.9 after one of these and at 0.7 after three.
    /// </summary>
    const string Scoop = "down ironpan\nmove -2.5 -0.1\nwait 0.6\nmove 2 1\nup\nwait 2\n";

    /// <summary>
    /// After these drags the playthrough expects the f1partc, f2partc and f3partc particles in that
    /// order.
    /// </summary>
    const string Flasks = @"wait 3
down flask1
move 7 -1.6
up
wait 9
down flask2
move 8.6 -1.7
up
wait 7
down flask2
move 8.6 -1.7
up
wait 7
";

    [Fact]
    public void PlaysThroughToLevel2()
    {
        // The next test sees 2 children in the bowl when no piece has been added, so these 13
        // pieces bring it to the 15 checked next. Each placed piece also plays the task sound
        // once.
        var trace = Play.Level(1, "wait 0.5\n" + Pieces(13) + "wait 2\ntap valve1\ntap valve2\nwait 4");
        Assert.Equal(15, GameObject.Find("bowl").transform.childCount);
        Assert.Equal(13, trace.Count(l => l == "audio task play"));
        Play.More(Scoop);
        // Checked after the first scoop, before the other two are run.
        Assert.Equal(0.9f, GameObject.Find("meltiron").transform.localScale.x, 3);
        Play.More(Scoop + Scoop + Flasks + "wait 1\ntap btn1\ntap btn2\nwait 2");
        Assert.Equal(0.7f, GameObject.Find("meltiron").transform.localScale.x, 3);
        Play.More("tap next\nwait 0.1");
        Play.NoErrors(trace);
        // The interstitial must come after the third flask effect and before level 2 loads, and
        // must appear only once.
        Play.InOrder(trace, "particles f1partc play", "particles f2partc play", "sprite chem2 purple liquid",
            "particles f3partc play", "ad admob interstitial shown", "load level 2");
        Assert.Single(trace, l => l == "ad admob interstitial shown");
    }

    [Fact]
    public void PieceLetGoOutsideTheBoxGoesBack()
    {
        // Let go at x -5, the piece lands outside the box: it returns to x -9 with no parent, and
        // the bowl still has only its 2 starting children.
        var trace = Play.Level(1, "wait 0.5\ndown ironpc15\nmove -5 0.3\nup\nwait 0.1");
        var piece = GameObject.Find("ironpc15").transform;
        Assert.Null(piece.parent);
        Assert.Equal(-9f, piece.position.x, 3);
        Assert.Equal(2, GameObject.Find("bowl").transform.childCount);
        Play.NoErrors(trace);
    }

    [Fact]
    public void PanScoopsOnlyOnItsStepAndPoursOnlyOnTheNext()
    {
        var trace = Play.Level(1, "wait 0.5\n" + Pieces(13) + "wait 2\ntap valve1\ntap valve2\nwait 4");
        // Taken to the mould before it has scooped: nothing is poured, and it goes back.
        Play.More("down ironpan\nmove 2 1\nup\nwait 1.5");
        Assert.DoesNotContain("particles ironpartc play", trace);
        Assert.Equal(-4.8f, GameObject.Find("ironpan").transform.position.x, 3);
        Play.More("down ironpan\nmove -2.5 -0.1\nwait 0.6\nup\nwait 0.5");
        Assert.Equal(0.9f, GameObject.Find("meltiron").transform.localScale.x, 3);
        // Over the bowl again after the scoop: it doesn't scoop a second time.
        Play.More("down ironpan\nmove -2.5 -0.1\nwait 1\nup\nwait 0.5");
        Assert.Equal(0.9f, GameObject.Find("meltiron").transform.localScale.x, 3);
        // Taken to the mould after its single scoop, it pours, and the iron's scale is 0 two
        // seconds later.
        Play.More("down ironpan\nmove 2 1\nup\nwait 2");
        Assert.Contains("particles ironpartc play", trace);
        Assert.Equal(0f, GameObject.Find("iron").transform.localScale.x, 3);
        Play.NoErrors(trace);
    }
}

public class Stage2StructureTests
{
    /// <summary>
    /// Opens the valve and lets it run 3.5 seconds. ValveSecondTapClosesTheFlow expects moltenlayer
    /// at height 109.5 at that point and still at 109.5 after the second tap.
    /// </summary>
    const string Fill = "wait 0.5\ntap valve\nwait 3.5\n";
    const string Scoop = "down ironpan\nmove -5.3 -1.1\nwait 0.6\nmove -1.3 -0.6\nup\nwait 2\n";

    [Fact]
    public void PlaysThroughToLevel3()
    {
        // Fill, then close the valve, three scoops and two chain taps 8 seconds apart. After this,
        // meltironlayer is at 0.99 and the car sprite's alpha is 0.
        var trace = Play.Level(2, Fill + "tap valve\nwait 4\n" + Scoop + Scoop + Scoop
            + "wait 2\ntap chain1\nwait 8\ntap chain1\nwait 8\nwait 1.5");
        Assert.Equal(0.99f, GameObject.Find("meltironlayer").transform.localScale.x, 3);
        Assert.Equal(0f, GameObject.Find("car").GetComponent<tk2dSprite>().color.a, 3);
        Play.More("tap next\nwait 0.1");
        Play.NoErrors(trace);
        // InOrder moves past each line it matches, so listing shine three times needs three
        // separate shine lines in the trace.
        Play.InOrder(trace, "ad admob interstitial set up", "particles f1 play", "particles f1 stop",
            "particles shine play", "particles shine play", "particles shine play", "log done", "load level 3");
    }

    [Fact]
    public void ValveSecondTapClosesTheFlow()
    {
        var trace = Play.Level(2, Fill);
        Assert.Equal(109.5f, GameObject.Find("moltenlayer").GetComponent<tk2dTiledSprite>().dimensions.y, 3);
        Play.More("tap valve\nwait 1.5");
        Assert.Equal(1, trace.Count(l => l == "particles f1 play"));
        Assert.Contains("particles f1 stop", trace);
        Assert.Equal(109.5f, GameObject.Find("moltenlayer").GetComponent<tk2dTiledSprite>().dimensions.y, 3);
        Play.NoErrors(trace);
    }
}

public class Stage3PaintTests
{
    /// <summary>
    /// Each string grabs one spray can and sweeps it back and forth four times, between x -5 and -2
    /// for the side or x 2 and 5 for the front, at y 0.5.
    /// </summary>
    public const string Side = "down spray1\nmove -3 0.5 20\nmove -5 0.5 30\nmove -2 0.5 30\nmove -5 0.5 30\nmove -2 0.5 30\n"
        + "move -5 0.5 30\nmove -2 0.5 30\nmove -5 0.5 30\nmove -2 0.5 30\nup\n";
    public const string Front = "down spray2\nmove 3 0.5 20\nmove 5 0.5 30\nmove 2 0.5 30\nmove 5 0.5 30\nmove 2 0.5 30\n"
        + "move 5 0.5 30\nmove 2 0.5 30\nmove 5 0.5 30\nmove 2 0.5 30\nup\n";

    /// <summary>
    /// A full stage 3 for one colour: pick it, paint the side, pick the same colour again, then
    /// paint the front.
    /// </summary>
    public static string Paint(int colour) =>
        $"wait 3.5\ntap color{colour}\nwait 1.5\n{Side}wait 6\ntap color{colour}\nwait 1.5\n{Front}wait 4\n";

    [Fact]
    public void PlaysThroughToLevel4()
    {
        // After one colour is picked, all four colour buttons are at alpha 0.4.
        var trace = Play.Level(3, "wait 3.5\ntap color3\nwait 1.5");
        for (int i = 1; i <= 4; i++)
            Assert.Equal(0.4f, GameObject.Find("color" + i).GetComponent<tk2dSprite>().color.a, 3);
        // Tapping color1 before color3 on the second pick still leaves color1 at 0.4 and keeps
        // colour 3. The trace then shows car3 and later car33.
        Play.More(Side + "wait 6\ntap color1\ntap color3\nwait 1.5\n" + Front + "wait 4");
        Assert.Equal(0.4f, GameObject.Find("color1").GetComponent<tk2dSprite>().color.a, 3);
        Play.More("tap next\nwait 0.1");
        Play.NoErrors(trace);
        Assert.Equal(3, GameManager.Instance.carColor);
        Play.InOrder(trace, "sprite car1 car3", "particles colr3part play", "sprite car front", "sprite car1 car33",
            "particles colr33part play", "audio finalstars play", "load level 4");
    }

    [Fact]
    public void CanHeldStillPaintsNothing()
    {
        // Paint builds only while the can moves. Alpha stays the same through 3 seconds of holding
        // still and rises once the can moves to x -4.
        var trace = Play.Level(3, "wait 3.5\ntap color2\nwait 1.5\ndown spray1\nmove -3 0.5 20");
        var car = GameObject.Find("car1").GetComponent<tk2dSprite>();
        float painted = car.color.a;
        Play.More("wait 3");
        Assert.Equal(painted, car.color.a);
        Play.More("move -4 0.5 20\nup");
        Assert.True(car.color.a > painted);
        Play.NoErrors(trace);
    }
}

public class Stage4FixingTests
{
    [Fact]
    public void PlaysThroughToLevel5()
    {
        // Set before the load, so the stage starts with colour 4 and the trace shows car1 as car4.
        GameManager.Instance.carColor = 4;
        // The welder is held at -3.5, 0 for 3.2 seconds. The machine then goes to 3.1 and after
        // that to 7.4, and each spot plays and stops the drill once.
        var trace = Play.Level(4, "wait 7.5\n" + Play.Fit(1) + "wait 2\ndown welder\nmove -3.5 0\nwait 3.2\nup\nwait 6\n"
            + Play.Fit(2, 3, 4, 5, 6) + "wait 1.5\ndown machine\nmove 3.1 -0.1\nup\nwait 4\ndown machine\nmove 7.4 0\nup\nwait 5.5\n");
        Assert.Equal(6, GameObject.Find("partsFixed").transform.childCount);
        Play.More("tap next\nwait 0.1");
        Play.NoErrors(trace);
        Play.InOrder(trace, "sprite car1 car4", "animation belt1 stop", "audio task play", "particles Flare play",
            "particles Flare stop", "audio drill play", "audio drill stop", "audio drill play", "audio drill stop",
            "audio finalstars play", "load level 5");
    }

    [Fact]
    public void PartLetGoAwayFromItsOutlineGoesBack()
    {
        // Dropped at 0, 0, away from its outline, part1 returns to x -5, nothing joins partsFixed,
        // and its outline part1a stays at alpha 0.
        var trace = Play.Level(4, "wait 7.5\ndown part1\nmove 0 0\nup\nwait 0.1");
        Assert.Equal(-5f, GameObject.Find("part1").transform.position.x, 3);
        Assert.Equal(0, GameObject.Find("partsFixed").transform.childCount);
        Assert.Equal(0f, GameObject.Find("part1a").GetComponent<tk2dSprite>().color.a, 3);
        Play.NoErrors(trace);
    }

    [Fact]
    public void MachineAtTheSecondSpotFirstDrillsNothing()
    {
        // Here the machine skips the 3.1 spot and goes straight to 7.4: no drill plays, and the
        // machine sits at x 7.75.
        var trace = Play.Level(4, "wait 7.5\n" + Play.Fit(1) + "wait 2\ndown welder\nmove -3.5 0\nwait 3.2\nup\nwait 6\n"
            + Play.Fit(2, 3, 4, 5, 6) + "wait 1.5\ndown machine\nmove 7.4 0\nup\nwait 4");
        Assert.DoesNotContain("audio drill play", trace);
        Assert.Equal(7.75f, GameObject.Find("machine").transform.position.x, 3);
        Play.NoErrors(trace);
    }
}

public class Stage5DoorsTests
{
    [Fact]
    public void PlaysThroughToLevel6()
    {
        var trace = Play.Level(5, "wait 7.5\n" + Play.Fit(1, 2) + "wait 2\ndown welder\nmove -3.5 0\nwait 3.2\nup\nwait 1.5\n"
            + Play.Fit(3, 4, 5, 6, 7) + "wait 1.5\ndown glu\nmove -4.7 1\nup\nwait 3\ndown glu\nmove -3.5 1\nup\nwait 16\ntap next\nwait 0.1");
        Play.NoErrors(trace);
        Play.InOrder(trace, "particles Flare play", "particles Flare stop", "animation roller1 play", "animation roller2 stop",
            "audio finalstars play", "load level 6");
    }
}

public class Stage6LightsTests
{
    [Fact]
    public void PlaysThroughToLevel7()
    {
        // Colour 1 makes the stage show car11. Only one ad line appears in this level, the unity
        // video.
        GameManager.Instance.carColor = 1;
        var trace = Play.Level(6, "wait 7.5\n" + Play.Fit(1, 2, 3, 4, 5) + "wait 4.5\n" + Play.Fit(6, 7, 8, 9) + "wait 1.5\ntap next\nwait 0.1");
        Play.NoErrors(trace);
        Play.InOrder(trace, "sprite car1 car11", "animation belt1 stop", "audio finalstars play", "ad unity video shown", "load level 7");
        Assert.Single(trace, l => l.StartsWith("ad "));
    }
}

public class Stage7EngineTests
{
    [Fact]
    public void PlaysThroughToLevel8()
    {
        var trace = Play.Level(7, "wait 4\n" + Play.Fit(1, 2, 3, 4, 5, 6, 7) + "wait 1.5\ntap next\nwait 0.1");
        Play.NoErrors(trace);
        Assert.Equal(7, trace.Count(l => l == "audio task play"));
        Play.InOrder(trace, "audio finalstars play", "load level 8");
    }

    [Fact]
    public void Part7WaitsForTheOtherSix()
    {
        // Part 7 is tried first but ends without its s8_drag component. Only parts 1 to 5 are in
        // partsFixed until part 6 is fitted, and then part 7 fits too.
        var trace = Play.Level(7, "wait 4\n" + Play.Fit(7, 1, 2, 3, 4, 5));
        Assert.Equal(5, GameObject.Find("partsFixed").transform.childCount);
        Assert.Null(GameObject.Find("part7").GetComponent<s8_drag>());
        Play.More(Play.Fit(6, 7));
        Assert.Equal(7, GameObject.Find("partsFixed").transform.childCount);
        Play.NoErrors(trace);
    }
}

public class Stage8BatteryTests
{
    [Fact]
    public void PlaysThroughToLevel9()
    {
        GameManager.Instance.carColor = 2;
        // Once all four parts are fitted and 4.5 seconds pass, the bonnet is at alpha 0.
        var trace = Play.Level(8, "wait 7.5\n" + Play.Fit(1, 2, 3, 4) + "wait 4.5");
        Assert.Equal(0f, GameObject.Find("bonnet").GetComponent<tk2dSprite>().color.a, 3);
        Play.More("wait 8\ntap next\nwait 0.1");
        Play.NoErrors(trace);
        Play.InOrder(trace, "sprite car1 car22", "animation roller1 play", "animation roller1 stop", "audio finalstars play", "load level 9");
    }
}

public class Stage9BackLightsTests
{
    [Fact]
    public void PlaysThroughToItsEnd()
    {
        GameManager.Instance.carColor = 3;
        // These eight fits leave seven parts in partsFixed. The next step fits part1 again
        // together with 2 and 3.
        var trace = Play.Level(9, "wait 7.5\n" + Play.Fit(1, 4, 5, 6, 7, 8, 9, 10));
        Assert.Equal(7, GameObject.Find("partsFixed").transform.childCount);
        Play.More(Play.Fit(1, 2, 3) + "wait 12.5\ntap next\nwait 0.1");
        Play.NoErrors(trace);
        // Level 9 is the last stage, so tapping next reports that level 10 is missing.
        Play.InOrder(trace, "sprite car car33", "animation roller1 play", "animation roller1 stop", "audio finalstars play",
            "level 10 is not in the build");
    }
}

public class CarColourTests
{
    [Fact]
    public void ColourPickedInStage3CarriesOn()
    {
        var trace = Play.Level(3, Stage3PaintTests.Paint(2) + "tap next\nwait 0.1");
        // Loads level 6 directly with no new trace. Engine.output still adds to the list returned
        // by Play.Level, and the 0.1 second wait lets the level start.
        Application.LoadLevel(6);
        Play.More("wait 0.1");
        Play.NoErrors(trace);
        // Colour 2 from stage 3 gives car2 at level 4 and car22 at level 6.
        Play.InOrder(trace, "load level 4", "sprite car1 car2", "load level 6", "sprite car1 car22");
    }
}
