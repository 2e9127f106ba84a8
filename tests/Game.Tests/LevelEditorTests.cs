using System;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

public class LevelEditorTests
{
    /// <summary>The posX and posY the editor printed last for the item.</summary>
    private static (float x, float y) printed(StringWriter log, string item)
    {
        MatchCollection m = Regex.Matches(log.ToString(), @"\[Log\] " + item + @" \[posX, (\S+)\] \[posY, (\S+)\]");
        Assert.NotEmpty(m);
        Match last = m[m.Count - 1];
        return (float.Parse(last.Groups[1].Value), float.Parse(last.Groups[2].Value));
    }

    [Fact]
    public void draggedBoxKeepsItsSnappedAndClampedPlace()
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            TestGame.start(4);
            Driver.tap("obstacleStripe/box");
            Driver.type("obstacleStepY", "1.1");
            Driver.click("applyObstacleStepY");
            // The box's Y grid starts at its minY -2.8 in steps of 1.1, and is clamped to its maxY 2.8.
            Driver.drag("box/box", -3, 1.4f);
            var (x, y) = printed(log, "box");
            Assert.Equal(-3, x, 3);
            Assert.Equal(1.6f, y, 3);
            Driver.drag("box/box", -1, 4.5f);
            (x, y) = printed(log, "box");
            Assert.Equal(-1, x, 3);
            Assert.Equal(2.8f, y, 3);
        }
        finally
        {
            Console.SetOut(console);
        }
    }
}
