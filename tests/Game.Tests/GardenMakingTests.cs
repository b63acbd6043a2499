/*
 * Presses GardenManager, GardenCheatManager, ElfManager and NoonaManager in the Idle scene and
 * follows the timed sequences each one starts. For a garden item this is the camera trip into the
 * garden, the magic effect, the item appearing and the camera coming back; the other sequences are
 * elf birth and Noona's change. Waits are simulated seconds, and the checks sit at set points
 * along those sequences, so changing an effect's timing moves what the tests observe. The last
 * test saves with ControlSave and starts Idle again on the same directory.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Garden making, its camera trip and magic effect, the elf and Noona effects, saves.</summary>
public class GardenMakingTests
{
    /// <summary>
    /// Keeps only the last line of the "show" output.
    /// </summary>
    static string Show(Host h, string what) => h.Do("show " + what).Split('\n').Last();

    [Fact]
    public void MakeTheRealItem_OpensTheGarden_ZoomsIn_PlaysTheEffect_ShowsTheItem_AndZoomsBack()
    {
        var h = Host.Start("Idle");
        h.Do("wait 2");
        // Right after the press the ground is shown, the next stage and the Canvas are hidden, and
        // 2 green hearts are already counted.
        h.Do("press GardenManager MakeGardenItem 0 tree");
        Assert.Contains("GROUND01: active", Show(h, "GROUND01"));
        Assert.Contains("GrassField: inactive", Show(h, "GrassField"));
        Assert.Contains("Canvas: inactive", Show(h, "Canvas"));
        Assert.Equal(2, CryDataTest.Instance.greenHeart);
        // At 3 s the effect's sphere is on but the tree is still hidden. By 11 s the tree, the
        // nova, the Canvas and the "+2" text are up, CameraEffectManager is off and the main
        // camera is back at (0, 0, -30).
        h.Do("wait 3");
        var effect = Object.FindObjectsOfType<MagicEffectManager>().Single();
        Assert.True(effect.sphere.activeSelf);
        Assert.Contains("greenTree0: inactive", Show(h, "greenTree0"));
        h.Do("wait 8");
        Assert.Contains("greenTree0: active", Show(h, "greenTree0"));
        Assert.True(effect.nova.activeSelf);
        Assert.Contains("Canvas: active", Show(h, "Canvas"));
        Assert.Contains("text \"+2\"", Show(h, "GardenRisingText(Clone)"));
        Assert.False(GameObject.Find("CameraEffectManager").GetComponent<CameraEffectManager>().enabled);
        Assert.Equal(new Vector3(0f, 0f, -30f), Camera.main.transform.position);

        // A slot with copies shows the next copy on the next make; the garden opens one more stage.
        h.Do("press GardenManager MakeGardenItem 0 tree");
        h.Do("wait 12");
        Assert.Contains("greenTree0_copy0: active", Show(h, "greenTree0_copy0"));
        Assert.Contains("GrassField: active", Show(h, "GrassField"));
        Assert.Equal(2, CryDataTest.Instance.gardenManager.ownNum);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void GreenHeartsRaiseTheGardenLevel_AndAFullItemOrALockedLevelMakesNothing()
    {
        var h = Host.Start("Idle");
        h.Do("wait 2");
        GardenManager garden = CryDataTest.Instance.gardenManager;
        int level = CryDataTest.Instance.gardenLevel;
        // Raising grass 1's required level one above the current level makes this press refused,
        // so ownNum stays 0.
        garden.grasses[1].requestGardenLevel = level + 1;
        h.Do("press GardenManager MakeGardenItem 1 grass");
        Assert.Equal(0, garden.ownNum);

        // Two makes, each waited out for 12 s, raise the level by one. The third press on grass 0
        // is refused as full, so ownNum stays 2 and green hearts stay at 4, 2 per make.
        h.Do("press GardenManager MakeGardenItem 0 grass");
        h.Do("wait 12");
        h.Do("press GardenManager MakeGardenItem 0 flower");
        h.Do("wait 12");
        Assert.Equal(level + 1, CryDataTest.Instance.gardenLevel);
        h.Do("press GardenManager MakeGardenItem 0 grass");
        Assert.Equal(2, garden.ownNum);
        Assert.Equal(4, CryDataTest.Instance.greenHeart);
    }

    [Fact]
    public void MakeRandomGardenItem_OpensAStagePerCall_ThenGrowsRandomTrees()
    {
        // Seed 3 fixes the random picks so the count of grown items is repeatable.
        var h = Host.Start("Idle", seed: 3);
        h.Do("wait 2");
        string[] stages = { "GROUND01", "GrassField", "FlowerField", "Road" };
        // Each of the first four calls opens the next stage in this order, and each stage must be
        // hidden just before its call.
        foreach (string stage in stages)
        {
            Assert.Contains(stage + ": inactive", Show(h, stage));
            h.Do("press GardenCheatManager MakeRandomGardenItem");
            Assert.Contains(stage + ": active", Show(h, stage));
        }
        h.Do("press GardenCheatManager MakeRandomGardenItem");
        // Once every stage is open, the fifth call grows items. Trees under every TreeRoot
        // position and the children of ElementalRoot are counted together, and there must be 2 in
        // all.
        int grown = 0;
        foreach (Transform position in GameObject.Find("TreeRoot").transform)
            foreach (Transform tree in position)
                grown += tree.gameObject.activeSelf ? 1 : 0;
        foreach (Transform elemental in GameObject.Find("ElementalRoot").transform)
            grown += elemental.gameObject.activeSelf ? 1 : 0;
        Assert.Equal(2, grown);
    }

    [Fact]
    public void ElfBirthZoom_MakesTheElf_AndNoonasChangeEffect_ChangesHerLook()
    {
        var h = Host.Start("Idle");
        h.Do("wait 2");
        h.Do("press ElfManager BornElf 1");
        h.Do("wait 3");
        Transform elf = CryDataTest.Instance.elfManager.uiManager.elfRoot.transform.GetChild(1);
        // Caught 3 s in, while the elf is tilted toward the camera during the zoom.
        Quaternion tilted = elf.rotation;
        h.Do("wait 9");
        Assert.True(CryDataTest.Instance.elfManager.elfs[1].elfIsOn);
        Assert.Contains("Elf1: active", Show(h, "Elf1"));
        // Back home, the elf's tilt toward the camera is undone; the camera center stays as it was.
        Assert.Equal(0f, Quaternion.Angle(tilted * Quaternion.Euler(35f, 0f, 0f), elf.rotation), 2);
        Transform center = GameObject.Find("CameraCenter").transform;
        Assert.Equal(0f, Quaternion.Angle(Quaternion.identity, center.rotation), 2);

        // After a garden trip, Noona's trip floats no garden text of its own.
        h.Do("press GardenManager MakeGardenItem 0 grass");
        h.Do("wait 13");
        DecoNoonaStoryTests.WatchChapter(h);
        h.Do("press NoonaManager GrowNoona");
        h.Do("wait 9");
        // 9 s into Noona's change no DisapearringTextController exists; 3 s later she has changed
        // to Noona1.
        Assert.Empty(Object.FindObjectsOfType<DisapearringTextController>());
        h.Do("wait 3");
        Assert.Contains("Noona0: inactive", Show(h, "Noona0"));
        Assert.Contains("Noona1: active", Show(h, "Noona1"));
        Assert.True(CryDataTest.Instance.noonaManager.isGrowth[1]);
        Assert.Equal(0f, Quaternion.Angle(Quaternion.identity, center.rotation), 2);
    }

    [Fact]
    public void MadeItemsComeBackAfterASaveAndRestart()
    {
        string dir = Path.Combine(Path.GetTempPath(), "garden-" + Path.GetRandomFileName());
        var h = Host.Start("Idle", dir);
        h.Do("wait 2");
        h.Do("press GardenManager MakeGardenItem 1 flower");
        h.Do("wait 12");
        h.Do("press CryDataTest ControlSave");

        h = Host.Start("Idle", dir);
        h.Do("wait 2");
        // After the restart the flower, the ground, its quantity of 1 and the 2 green hearts must
        // all come back from the save.
        Assert.Contains("greenFlower1: active", Show(h, "greenFlower1"));
        Assert.Contains("GROUND01: active", Show(h, "GROUND01"));
        Assert.Equal(1, CryDataTest.Instance.gardenManager.flowers[1].currentQuantity);
        Assert.Equal(2, CryDataTest.Instance.greenHeart);
    }
}
