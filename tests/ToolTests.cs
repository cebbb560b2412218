/*
 * These tests drive tool and helper scripts in their own scenes through Play.Do command scripts,
 * then read the resulting objects, GUI labels and debug output. They cover a two-point measuring
 * tool, developer scripts that log and simulate payment calls, a drifting cloud, a floating hurt
 * number, a sprite suit and a recycling list. Logged captures Debug.output messages for the span
 * of one action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ToolTests
{
    /// <summary>
    /// Swaps Debug.output for the list's Add and runs the action. The finally block restores the
    /// previous sink even if the action throws, and the captured lines are returned.
    /// </summary>
    static List<string> Logged(Action run)
    {
        List<string> log = new List<string>();
        Action<string> before = Debug.output;
        Debug.output = log.Add;
        try { run(); } finally { Debug.output = before; }
        return log;
    }

    [Fact]
    public void J26_MeasureDrawsTheLineAndLabelBetweenTwoSurfaces()
    {
        Play play = new Play(scene: Scenes.Measuring);
        Measure m = Play.Find<Measure>("Main Camera");
        // Presses at x 200, moves to 600 while the button is held and then releases, with a frame
        // between each step so the script sees each input.
        play.Do("frames 1\nmouse 200 240\nbutton Fire1 down\nframes 1\nmouse 600 240\nframes 1\nbutton Fire1 up\nframes 1");
        // The perspective rays through x 200 and 600 meet the two front faces (z -0.5) at x = -/+ 9.5 tan 30 * 800/480 / 2.
        Assert.Equal(-4.5707f, m.startPoint.x, 3);
        Assert.Equal(4.5707f, m.endPoint.x, 3);
        Assert.Equal(-0.5f, m.endPoint.z, 3);
        // The line renderer runs exactly between the two measured points.
        Assert.Equal(new[] { m.startPoint, m.endPoint }, m.mLine.positions);
        // The distance is 4.5707 - (-4.5707) = 9.1414.
        Assert.Equal(9.1414f, m.showDistance, 3);
        Assert.Contains(m.showDistance + " M", GUI.labels);

        // A click that doesn't move ends the measurement at zero length and leaves isStart false.
        play.Do("mouse 400 240\nbutton Fire1 down\nframes 1\nbutton Fire1 up\nframes 1");
        Assert.False(m.isStart);
        Assert.Contains("0 M", GUI.labels);
    }

    [Fact]
    public void J27_DeveloperScriptsLogShowAndPay()
    {
        Play play = null;
        // Play is built inside Logged, so messages written during startup are captured too.
        List<string> log = Logged(() => { play = new Play(scene: Scenes.DevScripts); play.Do("frames 2"); });
        Assert.Contains("1200", log);
        // Backslashes are turned into slashes so the path check matches on any platform.
        Assert.Contains(log, l => l.Replace('\\', '/').EndsWith("branenor/PlugTool/CPlugTool.cs"));
        Assert.Contains("msg:test" + Android.deviceId + Android.deviceInfo + Android.provider, GUI.labels);

        // Clicks the three GUI buttons at y 50, 150 and 250.
        play.Do("guiclick 50 50\nframes 2\nguiclick 50 150\nframes 2\nguiclick 50 250\nframes 2");
        string msg = Play.Find<EGame>("EGame").msg;
        // Each click adds one unpaid result line, three in all.
        Assert.Equal(3, msg.Split('\n').Count(l => l == "false|11000,unpaid"));
        // Each code 0, 1 and -100 appears as consecutive ">>>", "1over:" and "2over:" lines.
        foreach (int code in new[] { 0, 1, -100 }) Assert.Contains("\n>>>" + code + "\n1over:" + code + "\n2over:" + code, msg);
        Assert.Contains(msg, GUI.labels);

        // CXuanZhuan: twelve chords of the circle of radius 2 around its object, shown by the host.
        Assert.Equal(12, play.Do("show").Split('\n').Count(l => l.StartsWith("line: ")));
        // Every drawn line's second point lies 2 units from the centre (1, 1, 0).
        Assert.All(Debug.lines, l => Assert.Equal(2f, Vector3.Distance(l[1], new Vector3(1, 1, 0)), 3));
    }

    [Fact]
    public void J28_CloudDriftsHurtNumberFloatsAndSuitHoldsItsFrame()
    {
        Play play = new Play(scene: Scenes.DevScripts);
        play.Do("frames 3");
        // After three frames the cloud has reached x -0.3.
        Assert.Equal(-0.3f, Play.Find<Transform>("Helpers/Cloud").position.x, 3);
        Assert.Equal("25", Play.Text("Helpers/Hurt/Number"));
        foreach (string part in new[] { "Head", "Body" }) Assert.Equal(2, Play.Find<Uni2DSprite>("Helpers/Suit/" + part).spriteAnimation.FrameIndex);
        play.Do("frames 30");
        // The hurt number object is gone after the further 30 frames.
        Assert.Null(GameObject.Find("Helpers/Hurt"));
    }

    [Fact]
    public void J28_LoopListRecyclesAndThePointerShowsTheItemUnderIt()
    {
        Play play = new Play(scene: Scenes.DevScripts);
        play.Do("frames 2");
        Transform list = Play.Find<Transform>("World/Panel/List");
        // Reports whether the Details object of list child i is active.
        Func<int, bool> details = i => list.GetChild(i).Find("Details").gameObject.activeSelf;
        Assert.True(details(2));
        // Dragging the panel by 100 moves the pointer's item from child 2 to child 3, and child 0
        // ends at y -300.
        play.Do("drag World/Panel 0 100\nframes 1\nrelease World/Panel\nframes 2");
        Assert.True(details(3));
        Assert.False(details(2));
        Assert.Equal(-300f, list.GetChild(0).localPosition.y, 3);
    }
}
