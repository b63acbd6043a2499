/*
 * Exercises the Idle scene's decorations, Noona's costumes, story chapters, memory pictures and
 * Noona's growth through the Host's press, wait and show commands, reading results from the
 * CryDataTest singleton and from the "show" output. Cry, Memory and Story go through
 * CryDataTest.Instance on every access, so after Idle restarts the scene they reach the new
 * managers. Gem amounts are written straight into Cry before a purchase. The save tests press
 * ControlSave, start Idle again on the same directory and compare what came back.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Decorations, Noona's costumes, story, memories and Noona's growth.</summary>
public class DecoNoonaStoryTests
{
    static CryDataTest Cry => CryDataTest.Instance;
    static MemoryManager Memory => Cry.dataManager.memoryManager;
    static StoryManager Story => Cry.dataManager.storyManager;

    static Host Idle(string dir = null)
    {
        // Waits 2 s of simulated time so the scene's managers have loaded before any press.
        Host h = Host.Start("Idle", dir);
        h.Do("wait 2");
        return h;
    }

    /// <summary>
    /// "show" may print several lines; only the last is kept, and the assertions look in it for
    /// "Name: active" or a quoted text.
    /// </summary>
    static string Show(Host h, string what) => h.Do("show " + what).Split('\n').Last();

    /// <summary>
    /// Counts the true entries of a chapter's watched flags; an empty array gives 0.
    /// </summary>
    static int Watched(bool[] chapter) => chapter.Count(w => w);

    // Noona grows only once the fifteen pictures of her next chapter are watched.
    public static void WatchChapter(Host h)
    {
        // One press per picture, with no wait between presses; the fifteen-picture test checks
        // that these presses mark every picture of the chapter.
        for (int i = 0; i < 15; i++)
        {
            h.Do("press MemoryManager ShowNextChapterMemory");
        }
    }

    [Fact]
    public void Deco_RefusedWithoutGems_BoughtPlacedAtOnce_KeptAndPlacedAgain()
    {
        Host h = Idle();
        h.Do("press DecoManager InitUIInfo"); // the shop window shows price, green hearts and bonus
        Assert.Contains("text \"200\"", Show(h, "DecoSlot3/DecoCost3"));
        Assert.Contains("text \"2.00A\"", Show(h, "DecoSlot3/DecoBonus3"));
        h.Do("press DecoManager SetSelectedIndex 3");
        Assert.Contains("DecoPurchasePopup: active", Show(h, "DecoPurchasePopup"));
        // A fresh run has 0 gems, so this first BuyDeco is refused: the decoration stays hidden
        // and no green hearts are given.
        h.Do("press DecoManager BuyDeco");
        Assert.Contains("DecoObject3: inactive", Show(h, "DecoObject3"));
        Assert.Equal(0, Cry.greenHeart);

        // With 250 gems the 200-gem price leaves 50; the purchase gives 10 green hearts and places
        // the decoration at once.
        Cry.totalGem = 250;
        h.Do("press DecoManager BuyDeco");
        Assert.Equal(50, Cry.totalGem);
        Assert.Equal(10, Cry.greenHeart);
        Assert.Equal(2000, Cry.tearSum); // bonus: tearPoint 1 x 200 x 10
        Assert.Contains("DecoObject3: active", Show(h, "DecoObject3"));
        Assert.Contains("text \"Placed\"", Show(h, "DecoSlot3/DecoCost3"));
        Assert.Contains("text \"Placed   1 /  12\"", Show(h, "DecoBatchNumText"));
        // After one decoration, the mission at index 6 is half done.
        Assert.Equal(0.5f, Cry.dataManager.missionDataManager.missionManager.missionList[6].rate);

        // The popup that opens depends on the slot's state: a placed decoration opens the keep
        // popup, and after Keep the same slot opens the place popup.
        h.Do("press DecoManager SetSelectedIndex 3");
        Assert.Contains("DecoKeepPopup: active", Show(h, "DecoKeepPopup"));
        h.Do("press DecoManager Keep");
        Assert.Contains("DecoObject3: inactive", Show(h, "DecoObject3"));
        Assert.Contains("text \"Stored   1\"", Show(h, "DecoKeepNumText"));
        h.Do("press DecoManager SetSelectedIndex 3");
        Assert.Contains("DecoPlacePopup: active", Show(h, "DecoPlacePopup"));
        h.Do("press DecoManager Place");
        Assert.Contains("DecoObject3: active", Show(h, "DecoObject3"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void DecoState_ComesBackAfterASaveAndRestart()
    {
        string dir = Path.Combine(Path.GetTempPath(), "deco-" + Path.GetRandomFileName());
        Host h = Idle(dir);
        // Decoration 5 is kept straight after purchase while decoration 0 stays placed, so the
        // restart must bring back one placed and one stored item; Keep acts on the last selected
        // index, 5.
        Cry.totalGem = 400;
        h.Do("press DecoManager SetSelectedIndex 0");
        h.Do("press DecoManager BuyDeco");
        h.Do("press DecoManager SetSelectedIndex 5");
        h.Do("press DecoManager BuyDeco");
        h.Do("press DecoManager Keep");
        h.Do("press CryDataTest ControlSave");

        h = Idle(dir);
        Assert.Contains("DecoObject0: active", Show(h, "DecoObject0"));
        Assert.Contains("DecoObject5: inactive", Show(h, "DecoObject5"));
        // A stored decoration's cost text reads "Owned", unlike the "Placed" of a shown one.
        Assert.Contains("text \"Owned\"", Show(h, "DecoSlot5/DecoCost5"));
        Assert.Equal(2, Cry.dataManager.decoDataManager.decoManager.ownNum);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void NoonaCostume_PriceInThePopup_RefusedWithoutGems_Buy_DressAndUndress()
    {
        Host h = Idle();
        // With 0 gems the hat 2 purchase is refused and its slot stays hidden.
        h.Do("press NoonaCostumeManager SetHatPurchasePopupPrice 2");
        h.Do("press NoonaCostumeManager BuySelectedItem");
        Assert.Equal(0, Cry.totalGem);
        Assert.Contains("NoonaHatSlot2: inactive", Show(h, "NoonaHatSlot2"));

        Cry.totalGem = 100;
        h.Do("press NoonaCostumeManager SetWingPurchasePopupPrice 1");
        Assert.Contains("text \"보석 60\"", Show(h, "PurchasePopup/cost"));
        // SetPrice writes any amount into the popup's cost text; the next SetHatPurchasePopupPrice
        // call sets hat 2's own price again, and 100 - 60 leaves 40.
        h.Do("press ShopManager SetPrice 300");
        Assert.Contains("text \"보석 300\"", Show(h, "PurchasePopup/cost"));

        h.Do("press NoonaCostumeManager SetHatPurchasePopupPrice 2");
        h.Do("press NoonaCostumeManager BuySelectedItem");
        Assert.Equal(40, Cry.totalGem);
        Assert.Equal(3000, Cry.tearSum); // bonus: tearPoint 1 x 60 x 50
        Assert.Contains("NoonaHatSlot2: active", Show(h, "NoonaHatSlot2"));
        // ActiveNum shows worn/unworn copies: "0/1" after the purchase, "1/0" once the hat is put
        // on.
        Assert.Contains("text \"0/1\"", Show(h, "NoonaHatActive2"));

        // HatCostumeOnOff toggles: the first call puts hat 2 on, the second takes it off.
        h.Do("press NoonaCostumeManager HatCostumeOnOff 2");
        Assert.Contains("NoonaHats2: active", Show(h, "NoonaHats2"));
        Assert.Contains("text \"1/0\"", Show(h, "NoonaHatActive2"));
        h.Do("press NoonaCostumeManager HatCostumeOnOff 2");
        Assert.Contains("NoonaHats2: inactive", Show(h, "NoonaHats2"));
        // Not bought yet: nothing to put on.
        h.Do("press NoonaCostumeManager HatCostumeOnOff 4");
        Assert.Contains("NoonaHats4: inactive", Show(h, "NoonaHats4"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void PuttingOnAnotherHat_TakesTheWornOneOff()
    {
        Host h = Idle();
        Cry.totalGem = 200;
        h.Do("press NoonaCostumeManager SetHatPurchasePopupPrice 0");
        h.Do("press NoonaCostumeManager BuySelectedItem");
        h.Do("press NoonaCostumeManager SetHatPurchasePopupPrice 3");
        h.Do("press NoonaCostumeManager BuySelectedItem");
        // Only one hat is worn at a time; putting on hat 3 takes hat 0 off and returns its count
        // to "0/1".
        h.Do("press NoonaCostumeManager HatCostumeOnOff 0");
        h.Do("press NoonaCostumeManager HatCostumeOnOff 3");
        Assert.Contains("NoonaHats0: inactive", Show(h, "NoonaHats0"));
        Assert.Contains("NoonaHats3: active", Show(h, "NoonaHats3"));
        Assert.Contains("text \"0/1\"", Show(h, "NoonaHatActive0"));
    }

    [Fact]
    public void Story_UnsealsChaptersByGardenLevel_AndMarksAWatchedOne()
    {
        Host h = Idle();
        // At the starting garden level chapter 0 is open and chapter 1 is sealed.
        h.Do("press StoryManager CheckStoryContents");
        Assert.Contains("StoryButton0: active", Show(h, "StoryButton0"));
        Assert.Contains("StorySeal1: active", Show(h, "StorySeal1"));

        Cry.gardenLevel = 7;
        h.Do("press StoryManager CheckStoryContents");
        Assert.Contains("StorySeal1: inactive", Show(h, "StorySeal1"));
        Assert.Contains("text \"Watch\"", Show(h, "StoryButtonText1"));
        Assert.Contains("StorySeal2: active", Show(h, "StorySeal2"));
        // At level 7 the next sealed chapter's gauge shows 0.4, compared to 3 decimal places.
        Assert.Equal(0.4f, GameObject.Find("StoryGage2").GetComponent<Image>().fillAmount, 3);

        // Watching chapter 1 sets its flag, switches its button to "Replay" and fills its gauge to
        // 1.
        h.Do("press StoryManager WathTheStorySelected 1");
        Assert.True(Story.isWatched[1]);
        Assert.Contains("text \"Replay\"", Show(h, "StoryButtonText1"));
        Assert.Equal(1f, GameObject.Find("StoryGage1").GetComponent<Image>().fillAmount);
    }

    [Fact]
    public void Memory_ShowsAPictureOfTheNextGrowthStage_AndMarksItWatched()
    {
        Host h = Idle();
        Assert.Empty(EngineHost.Exceptions); // first run: no MemorySave.json, nothing to load
        // After 1.5 s the hint is fully opaque; its sprite's index in chapter2 tells which picture
        // was shown, and that index must be the only one marked watched. A sprite missing from
        // chapter2 gives -1 and the flag read throws.
        h.Do("press MemoryManager ShowNextChapterMemory");
        h.Do("wait 1.5");
        Image hint = GameObject.Find("HintImage").GetComponent<Image>();
        Assert.Equal(1f, hint.color.a);
        int shown = System.Array.IndexOf(Memory.chapter2, hint.sprite);
        Assert.True(Memory.chapter2Watched[shown]);
        Assert.Equal(1, Watched(Memory.chapter2Watched));
    }

    [Fact]
    public void AllFifteenPicturesWatched_EndsTheChapter_AndOnlyThenNoonaGrows()
    {
        Host h = Idle();
        for (int i = 0; i < 15; i++)
        {
            // Each round first checks that the chapter is not yet complete, then presses GrowNoona
            // to show it does nothing while pictures remain; SelectedNoonaNum is still 0 after the
            // loop.
            Assert.Contains("= False", h.Do("press MemoryManager CheckNextChapterAllWatched"));
            h.Do("press NoonaManager GrowNoona");
            h.Do("press MemoryManager ShowNextChapterMemory");
        }
        Assert.Equal(0, Cry.noonaManager.SelectedNoonaNum);
        Assert.Equal(15, Watched(Memory.chapter2Watched));
        Assert.Contains("= True", h.Do("press MemoryManager CheckNextChapterAllWatched"));
        Assert.DoesNotContain("안본 넘버", h.Do("press MemoryManager ShowNextChapterMemory"));

        // Noona grows: her look changes and the pictures now come from the chapter after.
        h.Do("press NoonaManager GrowNoona");
        // 12 s lets the growth finish before Noona1 is checked; isGrowthForMission is then set.
        h.Do("wait 12");
        Assert.Contains("Noona1: active", Show(h, "Noona1"));
        Assert.True(Cry.noonaManager.isGrowthForMission);
        // The next picture now comes from chapter3, leaving one flag set there.
        h.Do("press MemoryManager ShowNextChapterMemory");
        Assert.Equal(1, Watched(Memory.chapter3Watched));
    }

    [Fact]
    public void MemoryAndNoonaSaves_ComeBackAfterARestart()
    {
        string dir = Path.Combine(Path.GetTempPath(), "noona-" + Path.GetRandomFileName());
        Host h = Idle(dir);
        // Runs the whole growth path before saving so every saved part has something to restore:
        // fifteen pictures, growth, one chapter3 picture and story 1 watched.
        WatchChapter(h);
        h.Do("press NoonaManager GrowNoona");
        h.Do("wait 12");
        h.Do("press MemoryManager ShowNextChapterMemory");
        h.Do("press StoryManager WathTheStorySelected 1");
        // Cloned, so the expected flags are the values at save time rather than the array the
        // restarted scene will hold.
        bool[] watched = (bool[])Memory.chapter3Watched.Clone();
        h.Do("press CryDataTest ControlSave");

        h = Idle(dir);
        // After the restart the grown look is shown, and SelectedNoonaNum, isGrowth[1] and the
        // story flag come back from the save.
        Assert.Contains("Noona0: inactive", Show(h, "Noona0"));
        Assert.Contains("Noona1: active", Show(h, "Noona1"));
        Assert.Equal(1, Cry.noonaManager.SelectedNoonaNum);
        Assert.True(Cry.noonaManager.isGrowth[1]);
        Assert.True(Story.isWatched[1]);
        Assert.Equal(watched, Memory.chapter3Watched);
        // Grown chapters show "Replay" once unsealed.
        Cry.gardenLevel = 5;
        h.Do("press StoryManager CheckStoryContents");
        Assert.Contains("text \"Replay\"", Show(h, "StoryButtonText1"));
        Assert.Empty(EngineHost.Exceptions);
    }
}
