using Xunit;

/// <summary>Every level the menu offers starts in the GameArea scene from its XML and its prefabs, without an error.</summary>
public class LevelResourcesTests
{
    [Fact]
    public void everyLevelOfEveryWorldStarts()
    {
        for (int world = 1; world <= 3; world++)
            for (int level = 1; level <= 40; level++)
            {
                string printed = TestGame.printed(() =>
                {
                    TestGame.freshPrefs();
                    BesidesScene.worldNumber = world;
                    BesidesScene.levelNumber = level;
                    Driver.start(1);
                    Driver.wait(30);
                });
                Assert.False(printed.Contains("[Exception]") || printed.Contains("[Error]"), world + "/" + level + ": " + printed);
                Assert.Equal("Level " + level, TestGame.component<UnityEngine.TextMesh>("levelNumber").text);
            }
    }
}
