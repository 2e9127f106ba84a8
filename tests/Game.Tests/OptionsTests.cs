/*
 * Sets both Options sliders, restarts scene 2 on the same prefs and checks that they come back:
 * volume 42.7 shows "42%" and sets Crushers to 0.427, and style 1 enables Crushers over Clean.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OptionsTests
{
    [Fact]
    public void volumeAndStyleAreSavedAndComeBackOnReopen()
    {
        TestGame.start(2);
        Driver.slide("MusicVolumeSlider", 42.7f);
        Driver.slide("MusicStyleSlider", 1);
        Driver.start(2);
        Assert.Equal(42.7f, TestGame.component<UnityEngine.UI.Slider>("MusicVolumeSlider").value);
        Assert.Equal("42%", TestGame.component<Text>("MusicVolumeValue").text);
        Assert.Equal(1, TestGame.component<UnityEngine.UI.Slider>("MusicStyleSlider").value);
        AudioSource crushers = TestGame.component<AudioSource>("Crushers");
        Assert.True(crushers.enabled && !TestGame.component<AudioSource>("Clean").enabled);
        Assert.Equal(0.427f, crushers.volume, 3);
    }
}
