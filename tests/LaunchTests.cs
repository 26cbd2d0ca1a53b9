using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LaunchTests
{
    [Fact]
    public void LaunchShowsTheTitleAndStampsTheSave()
    {
        string save = Path.Combine(Path.GetTempPath(), "launch-" + Guid.NewGuid().ToString("N"));
        GameHost host = new GameHost(save);
        string screen = host.Execute("wait 6");

        Assert.Contains("phase Title", screen);
        Assert.Contains("[titleUI]", screen);
        Assert.NotEqual("", host.Scene.Get<DataManager>().playerData.firstPlayDate);
        Assert.True(File.Exists(Path.Combine(save, "PlayerPrefs.json")));
    }
}
