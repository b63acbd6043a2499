/*
 * Drives the Idle scene through Host commands and checks the HUD number units, saving and
 * reloading, the language choice and a first run. Each test starts its own host.
 * CryDataTest.Instance and the managers reached through it are read again after every Host.Start,
 * so the checks see the new run's objects. Restart tests pass the same directory to both starts,
 * so the second run loads what the first one wrote.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class IdleCoreTests
{
    /// <summary>
    /// Builds a new directory under the system temp folder, named with a GUID in its 32-digit "N"
    /// form. Every call gets its own empty save location, so restart tests never read one another's
    /// files.
    /// </summary>
    static string NewDir()
    {
        string dir = Path.Combine(Path.GetTempPath(), "idlecore-" + System.Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    [Fact]
    public void HudTotalsMoveUpAUnitAsTheyGrow()
    {
        Host host = Host.Start("Idle");
        host.Do("wait 0.1");
        CryDataTest cry = CryDataTest.Instance;
        // A decoration's bonus is tearPoint*200*10: 2 000 000 moves up to 2000 "A", shown "2.00B".
        cry.tearPoint = 1000;
        // The 1.50A check expects 1500 gems left after the purchase, shown in thousands with two
        // decimals and the next unit letter.
        cry.totalGem = 1700;
        host.Do("press DecoManager initDecoBonus");
        host.Do("press DecoManager SetSelectedIndex 0");
        host.Do("press DecoManager BuyDeco");
        Assert.Equal(2000, cry.tearSum);
        Assert.Equal("A", cry.tearSumDegree);
        Assert.Contains("2.00B", host.Do("show TearSumText"));
        Assert.Contains("1.50A", host.Do("show TotalGemText"));
    }

    [Fact]
    public void TheGameSavedOnLeavingComesBackAfterARestart()
    {
        string dir = NewDir();
        Host host = Host.Start("Idle", dir);
        host.Do("wait 1.5");
        CryDataTest cry = CryDataTest.Instance;
        // Starting from 1000 gems, the elf, hat and decoration purchases below must leave exactly
        // 760 for the check after the restart.
        cry.totalGem = 1000;
        host.Do("press ElfManager MakeElfEvent 2");
        host.Do("press ElfCostumeManager SetHatPurchasePopupPrice 1");
        host.Do("press ElfCostumeManager BuySelectedItem");
        host.Do("press DecoManager SetSelectedIndex 5");
        host.Do("press DecoManager BuyDeco");
        cry.gardenLevel = 3;
        // Seven taps on the screen centre are expected to come back as a mission tap count of 7.
        for (int i = 0; i < 7; i++) host.Do("tap 960 540");
        // Clearing the sum first makes the bonus the whole total, so it reloads as exactly 42 in
        // unit B.
        cry.tearSum = 0;
        Util.AddBonusTearToTearSum("B", 42);
        DataManager data = cry.dataManager;
        data.gardenDataManager.gardenManager.trees[0].greenHeart = 9;
        data.noonaDataManager.noonaManager.isGrowth[1] = true;
        data.memoryManager.chapter2Watched[4] = true;
        data.skillDataManager.skillManager.skills[2].currentLevel = 3;
        // Left without pressing save: the game saves as it quits.
        host.Do("quit");
        // Each save file name is also the assertion message, so a failure names the file that is
        // missing.
        foreach (string file in new[] { "Elf", "ElfMgr", "hat", "wing", "staff", "tree", "grasses", "flowers", "NoonaSave", "MemorySave", "PlayerSave" })
        {
            Assert.True(File.Exists(Path.Combine(dir, file + ".json")), file);
        }

        // The same directory is started again, so this run loads what the quit wrote, and no
        // exception may be logged during that load.
        host = Host.Start("Idle", dir);
        host.Do("wait 1.5");
        Assert.Empty(EngineHost.Exceptions);
        cry = CryDataTest.Instance;
        data = cry.dataManager;
        Assert.Equal(760, cry.totalGem);
        Assert.Equal(3, cry.gardenLevel);
        Assert.Equal((42L, "B"), (cry.tearSum, cry.tearSumDegree));
        Assert.Equal(7, cry.tapCountForMission);
        Assert.True(data.elfDataManager.elfManager.elfs[2].elfIsOn);
        Assert.Equal(1, data.elfMgrDataManager.elfMgrManager.elfNumbers[2]);
        Assert.Equal(1, data.elfCostumeDataManager.elfCostumeManager.hatList[1].currentQuantity);
        Assert.Equal(9, data.gardenDataManager.gardenManager.trees[0].greenHeart);
        Assert.True(data.noonaDataManager.noonaManager.isGrowth[1]);
        Assert.True(data.memoryManager.chapter2Watched[4]);
        Assert.True(data.decoDataManager.decoManager.isPurchased[5]);
        Assert.Equal(3, data.skillDataManager.skillManager.skills[2].currentLevel);
        // 42 is below a thousand, so it is shown as it stands, followed by its letter.
        Assert.Contains("42B", host.Do("show TearSumText"));
    }

    [Fact]
    public void WordsFollowTheSystemLanguage()
    {
        Host host = Host.Start("Idle");
        // The scene is loaded again after each language change, before the words are checked.
        host.Do("lang ko");
        host.Do("scene Idle");
        host.Do("wait 0.1");
        Assert.False(CryDataTest.Instance.wordManager.IsEng);
        Assert.Equal("탭", GlobalWord.Instance.word_Tap);
        Assert.Equal("장미의 요정", GlobalWord.Instance.elfName[0]);
        host.Do("lang en");
        host.Do("scene Idle");
        host.Do("wait 0.1");
        Assert.True(CryDataTest.Instance.wordManager.IsEng);
        Assert.Equal("Tap", GlobalWord.Instance.word_Tap);
        // The English name is read through the elf manager rather than GlobalWord, so both ways of
        // reaching the words are checked.
        Assert.Equal("Rose Fairy", CryDataTest.Instance.elfManager.elfs[0].elfName);
    }

    [Fact]
    public void UnitLettersAndNumbers()
    {
        Host.Start("Idle");
        CryDataTest cry = CryDataTest.Instance;
        // Letters count like spreadsheet columns with no zero: 26 is Z, 27 is AA, 702 is ZZ and
        // 703 is AAA. 0 gives the empty unit, and TextToNumber turns null into 0.
        Assert.Equal("", cry.IntToLetters(0));
        Assert.Equal("Z", cry.IntToLetters(26));
        Assert.Equal("AA", cry.IntToLetters(27));
        Assert.Equal("ZZ", cry.IntToLetters(702));
        Assert.Equal(703, cry.TextToNumber("AAA"));
        Assert.Equal(0, cry.TextToNumber(null));

        // 999999 stays as it is. 1234567 reaches a million, so it is divided by 1000, the 567 is
        // dropped, and the unit moves from Z (26) to AA (27).
        long value = 999999;
        string degree = "Z";
        cry.DecideDegreeForHighNumber(ref value, ref degree);
        Assert.Equal((999999L, "Z"), (value, degree));
        value = 1234567;
        cry.DecideDegreeForHighNumber(ref value, ref degree);
        Assert.Equal((1234L, "AA"), (value, degree));

        // Below a thousand the number is printed plainly, with both "" and null taken as no unit.
        // 1234 in AA prints as 1234/1000 to two decimals with the next unit, AB.
        Assert.Equal("999", cry.FakeDisplay(999, ""));
        Assert.Equal("0", cry.FakeDisplay(0, null));
        Assert.Equal("1.23AB", cry.FakeDisplay(1234, "AA"));
    }

    [Fact]
    public void BonusTearsMeetTheSumInTheLargerUnit()
    {
        Host.Start("Idle");
        CryDataTest cry = CryDataTest.Instance;
        // Trace: 1500 with no unit counts as 1 in A, and adding 2 in A gives 3 A. The 999 with no
        // unit is 0 in A, so the sum stays 3 A.
        Util.AddBonusTearToTearSum("", 1500);
        Util.AddBonusTearToTearSum("A", 2);
        Assert.Equal((3L, "A"), (cry.tearSum, cry.tearSumDegree));
        Util.AddBonusTearToTearSum("", 999);
        Assert.Equal((3L, "A"), (cry.tearSum, cry.tearSumDegree));
        // 5000000000 + 3 in A is over a million: it drops to 5000000 in B, then again to 5000 in
        // C, where it is below a million.
        Util.AddBonusTearToTearSum("A", 5000000000);
        Assert.Equal((5000L, "C"), (cry.tearSum, cry.tearSumDegree));
    }

    [Fact]
    public void FirstRunWithoutFilesStartsFreshAndFlagsHoldForTheRun()
    {
        // The host starts without a save directory, and the 1.5-second wait lets start-up finish
        // before the first-run checks.
        Host host = Host.Start("Idle");
        host.Do("wait 1.5");
        Assert.Empty(EngineHost.Exceptions);
        // DecoManager stored its flag at Start, yet the run still counts as a first load.
        Assert.Equal("true", PlayerPrefs.GetString("IsFirstDecoLoad"));
        Assert.True(Util.IsFirstDecoLoad());
        // A fresh run shows a tear sum of 0 and the full set of ten elves.
        Assert.Contains("text \"0\"", host.Do("show TearSumText"));
        Assert.Equal(10, CryDataTest.Instance.elfManager.elfs.Length);
    }
}
