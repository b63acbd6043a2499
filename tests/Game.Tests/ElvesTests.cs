/*
 * Checks the elf costume shop and the elf preview panel in the Idle scene: slot prices and owned
 * counts, buying with gems, putting costumes on and off the selected elf or one of its copies, and
 * saving and restoring all of it. Shop and Elves go through CryDataTest.Instance on every access,
 * so after a restart they reach the new scene's managers. MakeElfEvent makes elves, and copies are
 * added by raising mgrManager.elfNumbers directly. ECMChanger chooses the elf or copy, and each
 * costume press acts on whatever is selected at that moment.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Elf costumes and the elf preview screen.</summary>
public class ElvesTests
{
    static ElfCostumeManager Shop => CryDataTest.Instance.dataManager.elfCostumeDataManager.elfCostumeManager;
    static ElfManager Elves => CryDataTest.Instance.elfManager;

    static Host Idle(string dir = null)
    {
        // Only 0.1 s of simulated time passes; the slot texts must already be filled by then.
        Host host = Host.Start("Idle", dir);
        host.Do("wait 0.1");
        return host;
    }

    static string NewDir()
    {
        // Created up front so the first Idle run has a folder to save into and the second reads it
        // back.
        string dir = Path.Combine(Path.GetTempPath(), "elves-" + System.Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    /// <summary>
    /// Transform.Find takes a slash-separated child path; a missing path returns null and the
    /// access throws, so a renamed child fails the test instead of reading as off.
    /// </summary>
    static bool On(GameObject root, string path) => root.transform.Find(path).gameObject.activeSelf;

    [Fact]
    public void ShopFillsOnAFirstRunAndIsRestoredAfterASaveAndRestart()
    {
        string dir = NewDir();
        Host host = Idle(dir);
        // Before anything is saved the slots must be filled: hat 9 costs 200, wing 0 costs 40,
        // staff 9 costs 240, and an unowned item's quantity label is hidden and reads 0.
        Assert.Contains("text \"200\"", host.Do("show HatSlot9/Cost"));
        Assert.Contains("text \"40\"", host.Do("show WingSlot0/Cost"));
        Assert.Contains("text \"240\"", host.Do("show StaffSlot9/Cost"));
        Assert.Contains("inactive text \"0\"", host.Do("show StaffSlot9/Owned/Quantity"));

        // Elf 3 is made twice so it has a copy; elf 0 is selected when wing 3 is bought and put
        // on, so after the restart wing 3 must belong to elf 0 alone.
        CryDataTest.Instance.totalGem = 1000;
        host.Do("press ElfManager MakeElfEvent 0");
        // Elf 3 gets a copy: that must not hide wing 3 on elf 0 after the restart.
        host.Do("press ElfManager MakeElfEvent 3");
        host.Do("press ElfManager MakeElfEvent 3");
        host.Do("press ElfCostumeManager SetWingPurchasePopupPrice 3");
        host.Do("press ElfCostumeManager BuySelectedItem");
        host.Do("press ElfCostumeManager WingCostumeOnOff 3");
        host.Do("press CryDataTest ControlSave");

        host = Idle(dir);
        // The restored counts show one wing 3 owned and worn ("1/0"), while wing 4 is still
        // unowned.
        Assert.Contains("active text \"1\"", host.Do("show WingSlot3/Owned/Quantity"));
        Assert.Contains("text \"1/0\"", host.Do("show WingSlot3/ActiveNum"));
        Assert.Contains("inactive text \"0\"", host.Do("show WingSlot4/Owned/Quantity"));
        Assert.True(Elves.elfs[0].elfIsOn);
        Assert.Contains("Elf0: active", host.Do("show Elf0"));
        Assert.Contains("Elf1: inactive", host.Do("show Elf1"));
        Assert.True(On(Shop.uiManager.wingRoot[0], "Wing3"));
        // Wearing wing 3 hides elf 0's BaseWing, and elf 1, never made, shows no wing 3.
        Assert.False(On(Shop.uiManager.wingRoot[0], "BaseWing"));
        Assert.False(On(Shop.uiManager.wingRoot[1], "Wing3"));
    }

    [Fact]
    public void PricePopupThenBuyingSpendsGemsCountsTheCopyAndPaysTheBonus()
    {
        Host host = Idle();
        CryDataTest cry = CryDataTest.Instance;
        Assert.Contains("text \"+3.00A\"", host.Do("show StaffSlot0/Bonus"));
        host.Do("press ElfCostumeManager SetHatPurchasePopupPrice 4");
        // Hat 4's price in the popup is 100, the amount the next purchases are checked against.
        Assert.Contains("text \"100\"", host.Do("show PurchaseCost"));

        // 99 is one gem short of 100: nothing is spent and the quantity label stays hidden at 0.
        cry.totalGem = 99;
        host.Do("press ElfCostumeManager BuySelectedItem");
        Assert.Equal(99, cry.totalGem);
        Assert.Contains("inactive text \"0\"", host.Do("show HatSlot4/Owned/Quantity"));

        cry.totalGem = 500;
        long tears = cry.tearSum;
        // With 500 gems one purchase leaves 400 and adds 100 x 50 tears; the new copy is not worn,
        // so ActiveNum reads "0/1".
        host.Do("press ElfCostumeManager BuySelectedItem");
        Assert.Equal(400, cry.totalGem);
        Assert.Equal(tears + 100 * 50, cry.tearSum);
        Assert.Contains("active text \"1\"", host.Do("show HatSlot4/Owned/Quantity"));
        Assert.Contains("active text \"0/1\"", host.Do("show HatSlot4/ActiveNum"));

        // Mission 8 (own five costumes) is done with the fifth copy.
        MissionManager missions = cry.dataManager.missionDataManager.missionManager;
        // Three more purchases make four copies, 4 of 5, so mission 8's gauge shows 0.8; the fifth
        // copy fills it to 1 and turns on the missions' new icon.
        for (int i = 0; i < 3; i++)
        {
            host.Do("press ElfCostumeManager BuySelectedItem");
        }
        Assert.Equal(0.8f, missions.uiManager.gage[8].fillAmount, 3);
        host.Do("press ElfCostumeManager BuySelectedItem");
        Assert.Equal(1f, missions.uiManager.gage[8].fillAmount);
        Assert.True(missions.missionNewIcon.activeSelf);
        Assert.Contains("text \"5\"", host.Do("show HatSlot4/Owned/Quantity"));

        // UIReset hides the quantity and ActiveNum labels again; the checks only look for ":
        // inactive".
        host.Do("press ElfCostumeManager UIReset");
        Assert.Contains(": inactive", host.Do("show HatSlot4/Owned/Quantity"));
        Assert.Contains(": inactive", host.Do("show HatSlot4/ActiveNum"));
    }

    [Fact]
    public void ACostumeGoesOnAndComesOffTheSelectedElfOnlyWhenItIsBorn()
    {
        Host host = Idle();
        CryDataTest.Instance.totalGem = 1000;
        host.Do("press ElfCostumeManager SetStaffPurchasePopupPrice 1");
        host.Do("press ElfCostumeManager BuySelectedItem");
        GameObject staffs = Shop.uiManager.staffRoot[0];

        // Elf 0 is not made yet, so this press must put the staff on nothing.
        host.Do("press ElfCostumeManager StaffCostumeOnOff 1");
        Assert.False(On(staffs, "Staff1"));

        host.Do("press ElfManager MakeElfEvent 0");
        Assert.True(Elves.uiManager.elfRoot.transform.GetChild(0).gameObject.activeSelf);
        // elfCountForMission counts made elves: 1 after MakeElfEvent 0.
        Assert.Equal(1, Elves.elfCountForMission);
        host.Do("press ElfCostumeManager StaffCostumeOnOff 1");
        // Wearing staff 1 hides BaseWand; taking it off shows BaseWand again and moves the count
        // from "1/0" back to "0/1".
        Assert.True(On(staffs, "Staff1"));
        Assert.False(On(staffs, "BaseWand"));
        Assert.Contains("text \"1/0\"", host.Do("show StaffSlot1/ActiveNum"));

        host.Do("press ElfCostumeManager StaffCostumeOnOff 1");
        Assert.False(On(staffs, "Staff1"));
        Assert.True(On(staffs, "BaseWand"));
        Assert.Contains("text \"0/1\"", host.Do("show StaffSlot1/ActiveNum"));
    }

    [Fact]
    public void PreviewMovesBetweenElvesAndCopiesAndItsCamerasGoOffWhenThePanelCloses()
    {
        Host host = Idle();
        host.Do("press ElfManager MakeElfEvent 0");
        host.Do("press ElfManager MakeElfEvent 1");
        // Raising elfNumbers[1] to 2 gives elf 1 a copy, which the extra arrows and
        // ChangeToNextExtra need.
        Elves.mgrManager.elfNumbers[1] = 2;
        host.Do("press ElfInfoButton SetToggleItSelf ElfInfoPanel");
        host.Do("press ElfInfoButton SwitchOnOff");
        ECMChanger changer = Shop.ecmChanager;
        // The camera of the selected elf, index 0, must be on before switching.
        host.Do("press ECMChanger SetTheRenderCamera");
        Assert.True(changer.renderCameras[0].gameObject.activeInHierarchy);

        // Moving to the next elf switches the camera from 0 to 1 and sets the name label from
        // GlobalWord.elfName. Elf 1 has a copy after it but none before, so only the right extra
        // arrow shows.
        host.Do("press ECMChanger ChangeECMToNext");
        Assert.Equal(1, Shop.selectedElfIndex);
        Assert.Contains(GlobalWord.Instance.elfName[1], host.Do("show ElfName"));
        Assert.True(changer.renderCameras[1].gameObject.activeInHierarchy);
        Assert.False(changer.renderCameras[0].gameObject.activeSelf);
        Assert.Contains(": active", host.Do("show ElfLeftArrow"));
        Assert.Contains("ElfExtraLeftArrow: inactive", host.Do("show ElfExtraLeftArrow"));
        Assert.Contains("ElfExtraRightArrow: active", host.Do("show ElfExtraRightArrow"));

        // The copy is not in the garden: it is shown on the "virtual" layer for its own camera.
        host.Do("press ECMChanger ChangeToNextExtra");
        GameObject copy = changer.extraRenderCameras[1].transform.GetChild(0).gameObject;
        // A copy is selected as 101 while the elf itself is 1. The elf's own camera goes off, its
        // parent sits on the "others" layer, and the copy's child 9 must be visible under the
        // copy's camera.
        Assert.Equal(101, Shop.selectedElfIndex);
        Assert.False(changer.renderCameras[1].gameObject.activeSelf);
        Assert.Equal(LayerMask.NameToLayer("others"), changer.renderCameras[1].transform.parent.gameObject.layer);
        Assert.True(copy.transform.GetChild(9).gameObject.activeInHierarchy);
        Assert.Equal(LayerMask.NameToLayer("virtual"), copy.layer);
        Assert.Contains("ElfExtraLeftArrow: active", host.Do("show ElfExtraLeftArrow"));
        Assert.Contains("ElfExtraRightArrow: inactive", host.Do("show ElfExtraRightArrow"));
        // Going back to the elf restores index 1 and camera 1 and hides the copy.
        host.Do("press ECMChanger ChangeToPrevExtra");
        Assert.Equal(1, Shop.selectedElfIndex);
        Assert.True(changer.renderCameras[1].gameObject.activeInHierarchy);
        Assert.False(copy.activeSelf);

        // The panel closes while the copy is selected, so closing must switch off the copy, its
        // child 9 and camera 1, not only the elf's camera.
        host.Do("press ECMChanger ChangeToNextExtra");
        host.Do("press ElfInfoButton SetToggleItSelf ElfInfoPanel");
        Assert.Contains("inactive", host.Do("show ElfInfoPanel"));
        Assert.False(copy.activeSelf);
        Assert.False(copy.transform.GetChild(9).gameObject.activeSelf);
        Assert.False(changer.renderCameras[1].gameObject.activeSelf);
    }

    [Fact]
    public void ACostumeOnACopyStaysOnThatCopyAfterARestart()
    {
        string dir = NewDir();
        Host host = Idle(dir);
        CryDataTest.Instance.totalGem = 1000;
        host.Do("press ElfManager MakeElfEvent 1");
        host.Do("press ElfManager MakeElfEvent 2");
        Elves.mgrManager.elfNumbers[1] = 2;
        // Both elves get a copy, so the saved hat must stay on elf 1's copy and not appear on elf
        // 2's.
        Elves.mgrManager.elfNumbers[2] = 2;
        host.Do("press ElfCostumeManager SetHatPurchasePopupPrice 0");
        host.Do("press ElfCostumeManager BuySelectedItem");
        // After these two moves the selection is elf 1's first copy, so hat 0 appears under
        // Extras1/Extra1 and not on elf 1's own hatRoot[1].
        host.Do("press ECMChanger ChangeECMToNext");
        host.Do("press ECMChanger ChangeToNextExtra");
        host.Do("press ElfCostumeManager HatCostumeOnOff 0");
        GameObject extras = Elves.mgrManager.uiManager.elfAdditionalRoot;
        Assert.True(On(extras, "Extras1/Extra1/Hat/Hat0"));
        Assert.False(On(Shop.uiManager.hatRoot[1], "Hat0"));
        host.Do("press CryDataTest ControlSave");

        host = Idle(dir);
        extras = Elves.mgrManager.uiManager.elfAdditionalRoot;
        Assert.True(On(extras, "Extras1/Extra1/Hat/Hat0"));
        // Extras2 is elf 2's copy and stays bare after the restart.
        Assert.False(On(extras, "Extras2/Extra1/Hat/Hat0"));
        Assert.False(On(Shop.uiManager.hatRoot[1], "Hat0"));
    }

    [Fact]
    public void TwoElvesWearTwoCopiesAndTheFirstTakesItsOwnOff()
    {
        Host host = Idle();
        CryDataTest.Instance.totalGem = 1000;
        host.Do("press ElfManager MakeElfEvent 0");
        host.Do("press ElfManager MakeElfEvent 1");
        host.Do("press ElfCostumeManager SetHatPurchasePopupPrice 2");
        // Two copies of hat 2 are bought so both elves can wear one, giving "2/0".
        host.Do("press ElfCostumeManager BuySelectedItem");
        host.Do("press ElfCostumeManager BuySelectedItem");
        host.Do("press ElfCostumeManager HatCostumeOnOff 2");
        host.Do("press ECMChanger ChangeECMToNext");
        host.Do("press ElfCostumeManager HatCostumeOnOff 2");
        Assert.Contains("text \"2/0\"", host.Do("show HatSlot2/ActiveNum"));

        host.Do("press ECMChanger ChangeECMToPrev");
        // After switching back with ChangeECMToPrev, this press takes the hat off elf 0 only; elf
        // 1 keeps its copy on, giving "1/1".
        host.Do("press ElfCostumeManager HatCostumeOnOff 2");
        Assert.False(On(Shop.uiManager.hatRoot[0], "Hat2"));
        Assert.True(On(Shop.uiManager.hatRoot[1], "Hat2"));
        Assert.Contains("text \"1/1\"", host.Do("show HatSlot2/ActiveNum"));
    }
}
