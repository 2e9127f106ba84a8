using System;
using System.Text.RegularExpressions;
using Xunit;

public class LevelEditorTests
{
    /// <summary>The posX and posY the editor printed for the item when the drag ended.</summary>
    private static (float x, float y) dragged(string item, float x, float y)
    {
        Match m = Regex.Match(TestGame.printed(() => Driver.drag(item + "/" + item, x, y)), @"\[Log\] " + item + @" \[posX, (\S+)\] \[posY, (\S+)\]");
        Assert.True(m.Success);
        return (float.Parse(m.Groups[1].Value), float.Parse(m.Groups[2].Value));
    }

    [Fact]
    public void draggedBoxKeepsItsSnappedAndClampedPlace()
    {
        TestGame.start(4);
        Driver.tap("obstacleStripe/box");
        Driver.type("obstacleStepY", "1.1");
        Driver.click("applyObstacleStepY");
        // The box's Y grid starts at its minY -2.8 in steps of 1.1, and is clamped to its maxY 2.8.
        var (x, y) = dragged("box", -3, 1.4f);
        Assert.Equal(-3, x, 3);
        Assert.Equal(1.6f, y, 3);
        (x, y) = dragged("box", -1, 4.5f);
        Assert.Equal(-1, x, 3);
        Assert.Equal(2.8f, y, 3);
        // A touch lifted on the placed box, begun off every item, places no copy.
        Driver.drag("up", -1, 2.8f);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<UnityEngine.Transform>(), t => t.name == "box" && t.parent == null);
        // A negative X step snaps to the grid of its size.
        Driver.type("obstacleStepX", "-2");
        Driver.click("applyObstacleStepX");
        Assert.Equal(-4, dragged("box", -3.6f, 0).x, 3);
    }

    [Fact]
    public void aMovedGateLogsItsKeyAsAnOffsetFromTheGate()
    {
        TestGame.start(4);
        Driver.tap("obstacleStripe/gate");
        Driver.drag("key/key", -5, 2);
        string log = TestGame.printed(() => Driver.drag("gate/gate", 2, 0));
        Assert.Contains("[Log] gate [posX, 2] [posY, 0] [keyPosX, -7] [keyPosY, 2]", log);
    }
}
