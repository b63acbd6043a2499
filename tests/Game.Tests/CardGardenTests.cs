/*
 * Drives the garden scene through a scripted Host: it presses UI methods, taps screen points,
 * drags items and advances simulated time with "wait", then checks scene objects and the shared
 * data. Data and Garden are expression-bodied, so they read DataMgr.Instance on every access and
 * reach the newly loaded game after a restart. Tests that pass a directory start twice on it to
 * check what survives a restart; the rest begin from a fresh state.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The card game's garden: built objects, houses, building and levels, production, camera, walkers.</summary>
public class CardGardenTests
{
    static DataMgr.Gamedata Data => DataMgr.Instance.gamedata;
    static GardenMgr Garden => DataMgr.Instance.gardenMgr;

    /// <summary>
    /// Lets 0.1 s of simulated time pass so the scene's start-up has run before any object is read;
    /// dir and seed are passed through unchanged.
    /// </summary>
    static Host Start(string dir = null, int seed = 1)
    {
        Host host = Host.Start("garden", dir, seed);
        host.Do("wait 0.1");
        return host;
    }

    [Fact]
    public void BuiltObjectsAreShownOnTheNextVisit()
    {
        // A unique temporary folder keeps this run's save apart from other tests, so the second
        // Start sees only what the first one wrote.
        string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "cardgarden-" + System.Guid.NewGuid().ToString("N"));
        System.IO.Directory.CreateDirectory(dir);
        Host host = Start(dir);
        Assert.All(Garden.obje_list, o => Assert.False(o.activeSelf));
        host.Do("press UIMgr FadeIn shopUI");
        host.Do("press shopItem_23 ClickThis");   // object 3
        host.Do("press UIMgr QuitGame");

        // The returned host is not needed here; the checks read the reloaded game through Garden
        // and UIMgr.
        Start(dir);
        Assert.True(Garden.obje_list[3].activeSelf);
        Assert.Equal(1, Garden.obje_list.Count(o => o.activeSelf));
        Assert.False(Garden.tree_green[0].activeSelf);
        // The sold object leaves the shop; the garden info keeps its row and reads it.
        Assert.False(UIMgr.Instance.shop_objeRootTr.GetChild(3).gameObject.activeSelf);
        Assert.True(UIMgr.Instance.shop_objeRootTr.GetChild(2).gameObject.activeSelf);
        Assert.Equal("1 / 1", UIMgr.Instance.gardenInfo_obje_tr.GetChild(3).GetChild(1).GetComponent<Text>().text);
    }

    [Fact]
    public void TheGardenOpensWithItsInfoFilledAndATapOnEachHouseOpensItsPanelFilled()
    {
        Host host = Host.Start("maintitle");
        host.Do("wait 2");
        host.Do("press UIMgr ContinueGame");
        host.Do("wait 0.1");
        Assert.Equal("0 / 100", UIMgr.Instance.gardenInfo_Exp.text);
        host.Do("press UIMgr UISetStorage");   // the storage rows fill with the plant counts
        Assert.Equal("0 / 3", UIMgr.Instance.storage_tree_tr.GetChild(0).GetChild(1).GetComponent<Text>().text);

        GameObject[] panels = { UIMgr.Instance.productUI, UIMgr.Instance.fairyShop, UIMgr.Instance.petShop,
            UIMgr.Instance.nunaInfo, UIMgr.Instance.PoomInfo };
        // Taps are in screen pixels; y 900 lies below the row of houses at y 540, so no panel may
        // open.
        host.Do("tap 960 900");   // beside the houses: nothing opens
        Assert.All(panels, p => Assert.False(p.activeSelf));
        // Houses sit 200 px apart from x 560, so i = 0..4 taps 560, 760, 960, 1160 and 1360, and
        // panels must list the panels in that same left-to-right order; each panel's name is the
        // failure message.
        for (int i = 0; i < 5; i++)
        {
            host.Do("tap " + (560 + 200 * i) + " 540");
            Assert.True(panels[i].activeSelf, panels[i].name);
        }
        Assert.Equal("보석 100", UIMgr.Instance.fiaryShop_tr.GetChild(0).GetChild(1).GetComponent<Text>().text);
        Assert.NotEqual("", UIMgr.Instance.petShop_tr.GetChild(0).GetChild(1).GetComponent<Text>().text);
        Assert.Equal("체력 LV 1", UIMgr.Instance.poomInfo_stat_tr.GetChild(0).GetChild(3).GetComponent<Text>().text);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void BuildingFadesInGivesExpAndLevelsUpToTheCap()
    {
        Host host = Start();
        host.Do("press UIMgr FadeIn shopUI");
        host.Do("press shopItem_20 ClickThis");   // object 0 for 1000 gold, 100 exp
        // The material is taken right after the purchase so its alpha can be followed through the
        // fade: below 0.1 at once, exactly 1 after 3.1 s.
        Material material = Garden.obje_list[0].GetComponent<MeshRenderer>().material;
        Assert.True(Garden.obje_list[0].activeSelf);
        Assert.True(material.color.a < 0.1f);
        Assert.False(UIMgr.Instance.shopUI.activeSelf);
        Assert.Equal(100, Data.garden_exp);
        Assert.Equal(2, Data.garden_level);
        host.Do("wait 3.1");
        Assert.Equal(1f, material.color.a);

        host.Do("press UIMgr FadeIn shopUI");
        // Object 0 has a single lot, so the second press is refused before paying: gold stays at
        // 9000, with only the first 1000 taken, and objeHList still holds only object 0.
        host.Do("press shopItem_20 ClickThis");   // lot 1: refused before paying
        Assert.Equal("이미 모두 구매했습니다.", UIMgr.Instance.notice_00_txt.text);
        Assert.Equal(9000, Data.gold);
        Assert.Equal(new List<int> { 0 }, Data.objeHList);

        // Writing level 20 and 5000 exp directly puts the garden at its cap; a further purchase
        // that grants exp must leave the level at 20.
        DataMgr.Instance.gamedata.garden_level = 20;
        DataMgr.Instance.gamedata.garden_exp = 5000;
        host.Do("press shopItem_21 ClickThis");
        Assert.Equal(20, Data.garden_level);
    }

    [Fact]
    public void ProductionGrowsAPlantOfASlotColourOrARandomOne()
    {
        var colours = new HashSet<string>();
        for (int seed = 1; seed <= 8; seed++)
        {
            Host host = Start(null, seed);
            host.Do("tap 560 540");   // the NunNaHouse opens the production panel
            host.Do("drag seed_flower productItem_0");
            host.Do("drag color_red productItem_1");
            host.Do("drag color_blue productItem_2");
            host.Do("press UIMgr StartProduction");
            // Each list's index in this array is cast straight to ColorType below, so the array
            // must follow that enum's order; only lists with at least one active plant are kept.
            var grown = new[] { Garden.flower_green, Garden.flower_yellow, Garden.flower_blue, Garden.flower_red }
                .Select((list, c) => (c, n: list.Count(p => p.activeSelf))).Where(x => x.n > 0).ToList();
            Assert.Single(grown);
            Assert.Equal(1, grown[0].n);
            colours.Add(((ColorType)grown[0].c).ToString());
            // A flower seed must grow no tree and no grass.
            Assert.DoesNotContain(Garden.tree_green.Concat(Garden.grass_green), p => p.activeSelf);
        }
        // A single seed may pick either colour, so only the union over seeds 1 to 8 is checked.
        Assert.Contains("red", colours);
        Assert.Contains("blue", colours);
    }

    [Fact]
    public void ViewObjeGlidesTheCameraToTheObject()
    {
        Host host = Start();
        Vector3 target = Garden.obje_list[5].transform.position;
        host.Do("press GardenMgr ViewObje obje_5");
        host.Do("wait 3");
        Assert.True(Vector3.Distance(Garden.cameraRootTr.position, target) < 0.1f);
    }

    [Fact]
    public void FairiesAndPetsWanderBetweenTheNavigationPoints()
    {
        Host host = Start();
        var walkers = Object.FindObjectsOfType<CharacterAI>();
        Assert.Equal(4, walkers.Length);
        var start = walkers.Select(w => w.transform.position).ToArray();
        bool reached = false;   // a walker at a navigation point other than where it began
        // Up to 60 one-second steps; the loop stops at the first walker within 1 unit of a
        // navigation point whose position differs from where that walker began.
        for (int t = 0; t < 60 && !reached; t++)
        {
            host.Do("wait 1");
            for (int i = 0; i < walkers.Length; i++)
                reached |= Garden.navPosition.Any(nav => nav.position != start[i] && Vector3.Distance(walkers[i].transform.position, nav.position) < 1f);
        }
        Assert.True(reached);
    }
}
