using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The host plays Unity's part: a loaded scene has started before the next command, and quit is a phone's quit.</summary>
public class HostTests
{
    [Fact]
    public void TheFirstCommandFindsTheSceneStartedAndQuitSavesTheGame()
    {
        Host host = Host.Start("Idle");
        host.Do("press GardenManager MakeGardenItem 0 tree");
        host.Do("wait 12");
        Assert.Contains("greenTree0: active", host.Do("show greenTree0"));
        Assert.Empty(EngineHost.Exceptions);

        string dir = Path.Combine(Path.GetTempPath(), "host-" + System.Guid.NewGuid().ToString("N"));
        host = Host.Start("maintitle", dir);
        host.Do("press shopItem_12 ClickThis");   // tree seed for 500 gold
        host.Do("quit");
        Assert.True(host.Quit);

        host = Host.Start("maintitle", dir);
        Assert.Equal(9500, DataMgr.Instance.gamedata.gold);
        host.Do("press UIMgr ContinueGame");   // a scene the game loads has started too
        Assert.Contains("active text \"0 / 100\"", host.Do("show gardenInfo_Exp"));
    }
}
