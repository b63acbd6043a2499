/*
 * Checks mission gauges, rewards and saved mission state by driving the Idle scene through Host
 * commands and reading the fill values the host prints. Counters are set directly on the game
 * objects. A check or a purchase then updates the gauges, and GetMissionReward pays and moves the
 * goals on. Missions and Gage read fresh state on every call, which keeps them valid after the
 * restart in the last test.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MissionsTests
{
    /// <summary>
    /// Looked up again on every access, so after a new Host.Start it reaches the new run's mission
    /// manager and not the old one.
    /// </summary>
    static MissionManager Missions { get { return CryDataTest.Instance.dataManager.missionDataManager.missionManager; } }

    /// <summary>
    /// Returns the text after the last "fill " in the host's description of MissionGage{i}, which
    /// is the gauge fill as printed, for example "0.5". The 5 is the length of "fill ".
    /// </summary>
    static string Gage(Host host, int i)
    {
        string shown = host.Do("show MissionGage" + i);
        return shown.Substring(shown.LastIndexOf("fill ") + 5);
    }

    [Fact]
    public void ABoughtDecorationFillsItsMissionWhichPaysOnce()
    {
        Host host = Host.Start("Idle");
        host.Do("wait 0.1");
        CryDataTest cry = CryDataTest.Instance;
        cry.totalGem = 400;
        host.Do("press DecoManager SetSelectedIndex 0");
        host.Do("press DecoManager BuyDeco");
        // One decoration of the two needed fills the gauge halfway, and the reward is pressed
        // while the gauge is only half full.
        Assert.Equal("0.5", Gage(host, 6));
        host.Do("press MissionManager GetMissionReward 6");
        Assert.Equal(200, cry.totalGem);

        host.Do("press DecoManager SetSelectedIndex 1");
        host.Do("press DecoManager BuyDeco");
        Assert.Equal("1", Gage(host, 6));
        Assert.Contains("MissionBlock6: inactive", host.Do("show MissionBlock6"));
        Assert.Contains("MissionNewIcon: active", host.Do("show MissionNewIcon"));
        // The reward is pressed twice but pays once, so the total ends at 20.
        host.Do("press MissionManager GetMissionReward 6");
        host.Do("press MissionManager GetMissionReward 6");
        Assert.Equal(20, cry.totalGem);
        Assert.Contains("20", host.Do("show TotalGemText"));
        // After paying, the owned count, gauge, block and new-mission icon all go back to their
        // empty state.
        Assert.Equal(0, Missions.decoManager.ownNum);
        Assert.Equal("0", Gage(host, 6));
        Assert.Contains("MissionBlock6: active", host.Do("show MissionBlock6"));
        Assert.Contains("MissionNewIcon: inactive", host.Do("show MissionNewIcon"));
    }

    [Fact]
    public void GaugesFollowTheCountersAndLevelGoalsMoveUp()
    {
        Host host = Host.Start("Idle");
        host.Do("wait 0.1");
        CryDataTest cry = CryDataTest.Instance;
        host.Do("press SkillManager Unseal 1");
        host.Do("press SkillManager UseSkill 1");
        cry.tearLevel = 10;
        cry.gardenLevel = 3;
        // Five taps on the screen centre feed the tap counters that the gauges below read.
        for (int i = 0; i < 5; i++) host.Do("tap 960 540");
        cry.healingLetterCountForMission = 10;
        Missions.elfManager.elfCountForMission = 1;
        Missions.noonaManager.isGrowthForMission = true;
        host.Do("press MissionManager CheckMission 0");
        // Gauges 3 and 4 read 1 because tear level 10 meets its goal of 10 and garden level 3 is
        // past its goal of 2. In these checks a gauge never reads above 1.
        Assert.Equal(new[] { "1", "1", "0.0005", "0.1", "0.5", "1" },
            new[] { Gage(host, 3), Gage(host, 4), Gage(host, 9), Gage(host, 10), Gage(host, 11), Gage(host, 12) });

        // The tear goal moves from level 10 to 30; the garden goal from 2 to 3, already reached.
        host.Do("press MissionManager GetMissionReward 3");
        host.Do("press MissionManager GetMissionReward 4");
        host.Do("press MissionManager GetMissionReward 12");
        // Missions 3, 4 and 12 pay 30, 30 and 50 gems, 110 in all.
        Assert.Equal(30 + 30 + 50, cry.totalGem);
        Assert.Contains("30", host.Do("show TearLevelMissionText"));
        Assert.Equal("0", Gage(host, 3));
        Assert.Equal("1", Gage(host, 4));
        // Mission 12's reward also clears the growth flag that filled its gauge.
        Assert.False(Missions.noonaManager.isGrowthForMission);

        // The elf goal moves to 2 and its counters start again.
        host.Do("press MissionManager GetMissionReward 7");
        Assert.Equal(2, Missions.currentElfCollectionNum);
        Assert.Contains("2", host.Do("show CollectElfMissionText"));
        // The counter is set again because the reward restarted it. One toward the new goal of two
        // reads as 0.5.
        Missions.elfManager.elfCountForMission = 1;
        host.Do("press MissionManager CheckMission 0");
        Assert.Equal("0.5", Gage(host, 7));
    }

    [Fact]
    public void AttendanceAndPlayDaysSucceedOnANewDay()
    {
        Host host = Host.Start("Idle");
        host.Do("wait 0.1");
        // A check on a fresh run leaves the attendance gauge at 0.
        host.Do("press MissionManager CheckMission 0");
        Assert.Equal("0", Gage(host, 0));

        // Four days counted, the last one yesterday: today is the fifth.
        PlayerPrefs.SetString("firstGameOfToday", "01/01/2000");
        PlayerPrefs.SetString("datePointDay", "01/01/2000");
        PlayerPrefs.SetString("sumOfDatePoint", "4");
        // Two checks on the same day count the new day once: the sum goes from 4 to 5, not 6.
        host.Do("press MissionManager CheckMission 0");
        host.Do("press MissionManager CheckMission 0");
        Assert.Equal("5", PlayerPrefs.GetString("sumOfDatePoint"));
        // At five days, gauges 0 and 2 are full and gauge 1 stays empty.
        Assert.Equal(new[] { "1", "0", "1" }, new[] { Gage(host, 0), Gage(host, 1), Gage(host, 2) });

        host.Do("press MissionManager GetMissionReward 0");
        host.Do("press MissionManager GetMissionReward 2");
        Assert.Equal(20, CryDataTest.Instance.totalGem);
        // After their rewards, a check empties both gauges and the stored day sum starts again at
        // 1.
        host.Do("press MissionManager CheckMission 0");
        Assert.Equal(new[] { "0", "0" }, new[] { Gage(host, 0), Gage(host, 2) });
        Assert.Equal("1", PlayerPrefs.GetString("sumOfDatePoint"));
    }

    [Fact]
    public void TheCostumeMissionAsksFiveMoreEachTime()
    {
        Host host = Host.Start("Idle");
        host.Do("wait 0.1");
        ElfCostumeManager costumes = Missions.elfCostumeManager;
        // Each round adds four costumes, for a gauge of 0.8, then a fifth to fill it. The check
        // runs through CryDataTest for mission 8, and each reward adds 20 gems, so the total reads
        // 20 and then 40.
        for (int round = 1; round <= 2; round++)
        {
            costumes.ownNum += 4;
            host.Do("press CryDataTest CheckTheMissionAndSetMissionIconOn 8");
            Assert.Equal("0.8", Gage(host, 8));
            costumes.ownNum++;
            host.Do("press CryDataTest CheckTheMissionAndSetMissionIconOn 8");
            host.Do("press MissionManager GetMissionReward 8");
            Assert.Equal(20 * round, CryDataTest.Instance.totalGem);
        }
    }

    [Fact]
    public void MissionStateComesBackAfterARestart()
    {
        // The same unique directory is used for both runs, so the second start loads only this
        // test's save.
        string dir = Path.Combine(Path.GetTempPath(), "missions-" + System.Guid.NewGuid().ToString("N"));
        Host host = Host.Start("Idle", dir);
        host.Do("wait 0.1");
        CryDataTest cry = CryDataTest.Instance;
        cry.tearLevel = 10;
        for (int i = 0; i < 5; i++) host.Do("tap 960 540");
        host.Do("press SkillManager Unseal 1");
        host.Do("press SkillManager UseSkill 1");
        // The 32-second wait comes before the ad on skill 1, and that ad counts once toward
        // mission 13.
        host.Do("wait 32");
        host.Do("press AdsManager ShowRewardedAd 1");
        host.Do("press MissionManager CheckMission 0");
        host.Do("press MissionManager GetMissionReward 3");
        // The explicit save is what the restart reads back; no quit is sent here.
        host.Do("press CryDataTest ControlSave");

        host = Host.Start("Idle", dir);
        host.Do("wait 0.1");
        // Rewarding mission 3 moved its goal index to 1, which shows as the level-30 goal. Gauges
        // 9 and 13 come back with the values they had before the save.
        Assert.Equal(1, Missions.currentTearLevelMissionIndex);
        Assert.Contains("30", host.Do("show TearLevelMissionText"));
        Assert.Equal(1, Missions.adsManager.watchCount);
        Assert.Equal("0.0005", Gage(host, 9));
        Assert.Equal("0.1", Gage(host, 13));
        // Gauge 3 stays empty, with level 10 under the new goal of 30.
        Assert.Equal("0", Gage(host, 3));
    }
}
