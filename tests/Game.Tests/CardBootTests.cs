/*
 * Exercises boot and saving through Host: table loading, a new player's save and its reload, shop
 * purchases in gold and gems, Escape in each DataMgr state, where each menu button leads, reset of
 * save data, and the ready-screen team after a restart. Persistence tests give Host.Start a fresh
 * folder from NewDir and then start a second host on the same folder. That way the second run
 * reads only what the first wrote. A new player starts with 10000 gold, gems and tokens.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Card game boot, tables, saves, shop, pause/quit/reset and scene moves.</summary>
public class CardBootTests
{
    static DataMgr.Gamedata Data => DataMgr.Instance.gamedata;

    /// <summary>
    /// Each call creates a new folder under the temp path, named with a fresh GUID, so tests never
    /// share a gamedata.dat or PlayerPrefs.json.
    /// </summary>
    static string NewDir()
    {
        string dir = Path.Combine(Path.GetTempPath(), "cardboot-" + System.Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    /// <summary>
    /// dir is passed to Host.Start unchanged, even when null. The 0.1 s wait lets the scene run
    /// before the first press.
    /// </summary>
    static Host Shop(string scene, string dir = null)
    {
        Host host = Host.Start(scene, dir);
        host.Do("wait 0.1");
        return host;
    }

    [Fact]
    public void BootReadsTablesSavesANewPlayerAndALaterRunLoadsIt()
    {
        string dir = NewDir();
        Host host = Shop("maintitle", dir);
        Assert.All(new[] { DataMgr.Instance.fairyInfo, DataMgr.Instance.flowerInfo, DataMgr.Instance.grassInfo,
            DataMgr.Instance.heartmonInfo, DataMgr.Instance.nunna_costumeInfo, DataMgr.Instance.petInfo,
            DataMgr.Instance.poom_coustumeInfo, DataMgr.Instance.skillInfo, DataMgr.Instance.stageInfo,
            DataMgr.Instance.textData, DataMgr.Instance.treeInfo, DataMgr.Instance.poomInfo, DataMgr.Instance.gardenInfo,
            DataMgr.Instance.gardenObjeInfo, DataMgr.Instance.objeInfo, DataMgr.Instance.shopInfo }, Assert.NotEmpty);
        // The shop table has 32 rows; in row 9, price_value comes back as an int while price stays
        // a string.
        Assert.Equal(32, DataMgr.Instance.shopInfo.Count);
        Assert.IsType<int>(DataMgr.Instance.shopInfo[9]["price_value"]);
        Assert.IsType<string>(DataMgr.Instance.shopInfo[9]["price"]);
        // gamedata.dat must already exist right after boot, before any quit, so a new player is
        // saved at once.
        Assert.Equal("10000", UIMgr.Instance.gold.text);
        Assert.Equal("토큰 10", UIMgr.Instance.shop_tokenTr.GetChild(0).GetChild(2).GetComponent<UnityEngine.UI.Text>().text);
        Assert.True(File.Exists(Path.Combine(dir, "gamedata.dat")));

        // Worked numbers: 10000 − 1000 = 9000 gold and 10000 + 10 = 10010 tokens, both checked
        // after the reload.
        host.Do("press shopItem_9 ClickThis");   // 10 tokens for 1000 gold
        // No play step changes these yet; they are saved and loaded all the same.
        Data.skills_I_have.Add(2);
        DataMgr.Instance.gamedata.poom_magicSkillLevel = 3;
        Data.isClearStage[1] = 1;
        host.Do("press UIMgr QuitGame");          // the save is written on quit

        // A second host on the same dir must read back the purchase, skill 2 after the starting 0,
        // 1 and 13, magic level 3 and stage 1's clear flag.
        host = Host.Start("maintitle", dir);
        host.Do("wait 0.1");
        Assert.Equal(9000, Data.gold);
        Assert.Equal(10010, Data.token);
        Assert.Equal("9000", UIMgr.Instance.gold.text);
        Assert.Equal(new System.Collections.Generic.List<int> { 0, 1, 13, 2 }, Data.skills_I_have);
        Assert.Equal(3, Data.poom_magicSkillLevel);
        Assert.Equal(1, Data.isClearStage[1]);
    }

    [Fact]
    public void ShopPaysInGemsOrGoldGivesEachKindAndRefusesWhenShort()
    {
        Host host = Shop("maintitle");
        host.Do("press shopItem_5 ClickThis");   // 50 gems for 5000 gold
        host.Do("press shopItem_6 ClickThis");   // 1000 gold for 100 gems
        host.Do("press shopItem_11 ClickThis");  // ad price: nothing happens here
        host.Do("press shopItem_13 ClickThis");  // grass seed for 200 gold
        host.Do("press shopItem_19 ClickThis");  // rainbow for 50 gems
        // Worked numbers: gold goes 10000 − 5000 + 1000 − 200 = 5800; gems go 10000 + 50 − 100 −
        // 50 = 9900; tokens do not change.
        Assert.Equal(5800, Data.gold);
        Assert.Equal(9900, Data.zem);
        Assert.Equal(10000, Data.token);
        Assert.Equal(1, Data.productInven.grass_seed);
        Assert.Equal(1, Data.productInven.rainbow);
        Assert.Equal("9900", UIMgr.Instance.gem.text);
        Assert.False(UIMgr.Instance.notice_00.activeSelf);

        host.Do("press shopItem_5 ClickThis");
        // The first press leaves 800 gold and 9950 gems; the second needs 5000 gold, so nothing
        // changes and notice_00 shows the shortage text.
        host.Do("press shopItem_5 ClickThis");   // 800 gold left: refused
        Assert.Equal(800, Data.gold);
        Assert.Equal(9950, Data.zem);
        Assert.True(UIMgr.Instance.notice_00.activeSelf);
        Assert.Equal("골드가 부족합니다.", UIMgr.Instance.notice_00_txt.text);
    }

    [Fact]
    public void EscapePausesAndResumesInEachState()
    {
        Host host = Host.Start("maintitle");
        host.Do("key Escape");
        Assert.True(UIMgr.Instance.AskQuitPanel.activeSelf);
        Assert.Equal(DataMgr.State.title_pause, DataMgr.Instance.currentState);
        host.Do("key Escape");
        Assert.False(UIMgr.Instance.AskQuitPanel.activeSelf);

        // In battle, Escape sets Time.timeScale to 0 and a second press restores 1. In the garden,
        // it opens pause_in_town in the garden_pause state.
        DataMgr.Instance.currentState = DataMgr.State.battle;
        host.Do("key Escape");
        Assert.Equal(0f, Time.timeScale);
        host.Do("key Escape");
        Assert.Equal(1f, Time.timeScale);

        host.Do("press UIMgr ContinueGame");
        host.Do("wait 0.1");
        host.Do("key Escape");
        Assert.True(UIMgr.Instance.pause_in_town.activeSelf);
        Assert.Equal(DataMgr.State.garden_pause, DataMgr.Instance.currentState);
    }

    [Fact]
    public void SceneMovesFollowTheState()
    {
        Host host = Host.Start("maintitle");
        host.Do("press UIMgr ContinueGame");
        host.Do("wait 0.1");
        Assert.Equal("garden", SceneManager.GetActiveScene().name);
        Assert.Equal(DataMgr.State.garden, DataMgr.Instance.currentState);
        Assert.False(UIMgr.Instance.UISet_MainMenu[1].activeSelf);

        // The same LoadScene button goes to maintitle from the garden and to battle from
        // ready2battle. Click_Notice01_OK leads to ready2battle when that state is set.
        host.Do("press UIMgr LoadScene");
        host.Do("wait 0.1");
        Assert.Equal("maintitle", SceneManager.GetActiveScene().name);
        Assert.Equal(DataMgr.State.title, DataMgr.Instance.currentState);
        Assert.True(UIMgr.Instance.gameCoinSet.activeInHierarchy);

        DataMgr.Instance.currentState = DataMgr.State.ready2battle;
        host.Do("press UIMgr Click_Notice01_OK");
        host.Do("wait 0.1");
        Assert.Equal("ready2battle", SceneManager.GetActiveScene().name);
        host.Do("press UIMgr LoadScene");
        host.Do("wait 0.1");
        Assert.Equal("battle", SceneManager.GetActiveScene().name);

        host.Do("press UIMgr ReturnMainTile");
        host.Do("wait 0.1");
        Assert.Equal("maintitle", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void QuitSavesProgressAndResetStartsANewPlayerNextRun()
    {
        string dir = NewDir();
        Host host = Shop("maintitle", dir);
        host.Do("press shopItem_12 ClickThis");  // tree seed for 500 gold
        // ConfirmQuitGame writes the save too: the next run finds 9500 gold and one tree seed.
        host.Do("press UIMgr ConfirmQuitGame");

        host = Host.Start("maintitle", dir);
        Assert.Equal(9500, Data.gold);
        Assert.Equal(1, Data.productInven.tree_seed);

        // Reset returns to the title and removes the curruntLanguage pref. The following run
        // starts at 10000 gold with no seeds, even though QuitGame was pressed in between.
        host.Do("press UIMgr Initialize_saveData");
        host.Do("wait 0.1");
        Assert.Equal("maintitle", SceneManager.GetActiveScene().name);
        Assert.False(PlayerPrefs.HasKey("curruntLanguage"));
        host.Do("press UIMgr QuitGame");

        host = Host.Start("maintitle", dir);
        Assert.Equal(10000, Data.gold);
        Assert.Equal(0, Data.productInven.tree_seed);
    }

    [Fact]
    public void TheTeamSetOnTheReadyScreenComesBackAfterARestart()
    {
        string dir = NewDir();
        Host host = Host.Start("ready2battle", dir);
        host.Do("wait 0.1");
        host.Do("drag atk_2 skillSlot_3");
        host.Do("press UIMgr QuitGame");

        // The returned host is not kept. Only the loaded skillSet is checked: skill 2 from atk_2
        // in slot 3, with 255 left in slot 4.
        Host.Start("maintitle", dir);
        Assert.Equal(new System.Collections.Generic.List<int> { 0, 1, 13, 2, 255 }, Data.skillSet);
    }
}
