/*
 * Launches the game on a fresh save and checks that the loader gives way to the title, that the
 * first play date is stamped once and persisted, and that a relaunch applies the saved theme index
 * and the quality's target height. Test parallelization is off for the whole assembly, so tests
 * never run side by side.
 */
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LaunchTests
{
    // Loader, save loaded and stamped, quality and saved theme applied, title.
    [Fact]
    public void LaunchStampsTheSaveAppliesItAndShowsTheTitle()
    {
        string save = Play.NewSave();
        GameHost host = new GameHost(save);
        Assert.Contains("loading 80%", host.Screen());
        // After six seconds the title must have fully replaced the loader, with no loading line
        // left on screen.
        string screen = host.Execute("wait 6");
        Assert.Contains("phase Title", screen);
        Assert.Contains("[titleUI]", screen);
        Assert.DoesNotContain("loading", screen);

        DataManager data = host.Scene.Get<DataManager>();
        string first = data.playerData.firstPlayDate;
        Assert.NotEqual("", first);
        Assert.Equal(first, Play.Saved(save).firstPlayDate);
        Assert.NotEqual("", Play.Saved(save).lastPlayDate);
        data.playerData.currentThemeIndex = 1;
        data.SaveData();

        // Relaunching on the same save must keep the stamped first play date rather than stamp a
        // new one.
        host = Play.Launch(save);
        data = host.Scene.Get<DataManager>();
        Assert.Equal(first, data.playerData.firstPlayDate);
        Assert.Equal("Ocean", host.Scene.Get<GameController>().CurrentTheme.ID);
        Assert.Equal(data.CurrentQualityData.targetHeightResolution, Screen.height);
        Play.Delete(save);
    }
}
