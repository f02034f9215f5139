using UnityEngine;
using Xunit;

public class AppTests : SceneTest
{
    [Fact]
    public void J1_SceneStartOpensStartScreenWithTimeStoppedAndToggleClosesIt()
    {
        AppControls app = MissionsScene.AddApp(4f / 3f);
        app.PreventSleepTimeout = true;
        Host.RunFrames(1);

        Assert.False(app.HDAspect);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Assert.True(app.StartScreenOpen && app.StartScreen.activeSelf && app.FourThreeStartScreen.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(AudioListener.pause);

        app.ToggleStartScreen();
        Assert.False(app.StartScreen.activeSelf || app.FourThreeStartScreen.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(AudioListener.pause);
    }
}
