/*
 * Checks the skills of the Idle scene through Host commands: unsealing and using them, their
 * effects and sky, cooldowns, ad refills, the fever and golden flower gauges, and what a restart
 * restores. Timed steps use host waits. Many checks read the fill value and text that the host
 * prints for overlays and labels. Skills is looked up again on each use, so it follows the new run
 * after a restart.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SkillsTests
{
    static SkillManager Skills { get { return CryDataTest.Instance.skillManager; } }

    [Fact]
    public void SkillRunsItsEffectAndSkyThenCoolsDownUntilReset()
    {
        Host host = Host.Start("Idle");
        host.Do("press SkillManager Unseal 2");
        host.Do("press SkillManager UseSkill 2");
        // Using skill 2 swaps the skybox to the moon sky, spawns its effect and counts one skill
        // use.
        Assert.Equal("MoonSky", RenderSettings.skybox.name);
        Assert.Contains("active", host.Do("show moonLightEffect(Clone)"));
        Assert.Equal(1, Skills.skillCount);

        // 32.5 seconds is past the skill's run, so the day sky is back and the effect object is
        // gone.
        host.Do("wait 32.5");
        Assert.Equal("DaySky", RenderSettings.skybox.name);
        Assert.Contains("no object", host.Do("show moonLightEffect(Clone)"));
        // Level 1 cools down 2 minutes, shown each second on the overlay and the time text.
        int left = Skills.coolTimeManager.coolTimeRemaining[2];
        // The range allows for the seconds that pass after the run ends. For left = 118, the text
        // reads "01:58" and the overlay fill is 118/120, printed as the float division gives it.
        Assert.InRange(left, 116, 119);
        Assert.Contains("text \"01:" + (left - 60) + "\"", host.Do("show TimeText2"));
        Assert.EndsWith("fill " + (left / 120f), host.Do("show Overlay2"));
        host.Do("wait 1");
        Assert.Equal(left - 1, Skills.coolTimeManager.coolTimeRemaining[2]);
        Assert.Contains("AdButton2: active", host.Do("show AdButton2"));
        // Using the skill while it cools down does not start it.
        host.Do("press SkillManager UseSkill 2");
        Assert.False(Skills.skills[2].isActivating);

        // The ad button's ad ends at once and ends the cooldown; the ad mission counts it.
        host.Do("press AdsManager ShowRewardedAd 2");
        // Once the cooldown is cleared, the text and overlay are empty and the ad button is
        // hidden. That one ad reads as 0.1 on mission gauge 13.
        Assert.False(Skills.coolTimeManager.coolTimeOn[2]);
        Assert.Contains("text \"\"", host.Do("show TimeText2"));
        Assert.EndsWith("fill 0", host.Do("show Overlay2"));
        Assert.Contains("AdButton2: inactive", host.Do("show AdButton2"));
        host.Do("press MissionManager CheckMission 0");
        Assert.EndsWith("fill 0.1", host.Do("show MissionGage13"));
        host.Do("press SkillManager UseSkill 2");
        Assert.True(Skills.skills[2].isActivating);
    }

    [Fact]
    public void NatureTouchStartsARandomEffectAndNeedsARefillAfterwards()
    {
        Host host = Host.Start("Idle");
        SkillEffectManager effects = Skills.skillEffectManager;
        host.Do("press SkillManager StartNatureTouch");
        // Slot 5 of currentObjects holds the nature effect, an instance of the entry that
        // usedNatureNum picks, so its name is that prefab's name plus "(Clone)".
        GameObject first = effects.currentObjects[5];
        Assert.Equal(effects.natureEffects[effects.usedNatureNum].name + "(Clone)", first.name);

        host.Do("wait 31");
        // The check uses == because a destroyed Unity object equals null through Unity's
        // overloaded operator, even though the reference itself is not null.
        Assert.True(first == null);
        Assert.True(Skills.natureTouch.isOff);
        Assert.Contains("RefillButton5: active", host.Do("show RefillButton5"));
        // Once spent, a new start does not run until a refill.
        host.Do("press SkillManager StartNatureTouch");
        Assert.False(Skills.natureTouch.isAlreadyActivating);

        int used = effects.usedNatureNum;
        // After the ad refill, a new start picks a different effect from the last one.
        host.Do("press AdsManager ShowRewardedAd 5");
        host.Do("press SkillManager StartNatureTouch");
        Assert.NotEqual(used, effects.usedNatureNum);
        Assert.Equal(effects.natureEffects[effects.usedNatureNum].name + "(Clone)", effects.currentObjects[5].name);
    }

    [Fact]
    public void LevelsCooldownsAndGaugesComeBackAfterARestart()
    {
        string dir = Path.Combine(Path.GetTempPath(), "skills-" + System.Guid.NewGuid().ToString("N"));
        Host host = Host.Start("Idle", dir);
        host.Do("press SkillManager Unseal 1");
        Skills.skills[3].currentLevel = 3;
        // Fifty taps fill half of the 100-tap fever gauge. The overlay shows the unfilled part, so
        // Overlay0 reads 0.5 after the reload, and two of four flowers gives Overlay4 1 - 2/4 =
        // 0.5.
        for (int i = 0; i < 50; i++) host.Do("tap 960 540");
        ((GoldenFlower)Skills.skills[4]).flowerSum = 2;
        host.Do("press SkillManager UseSkill 1");
        // 35.5 seconds ends the skill's run and leaves skill 1 cooling down. Its remaining seconds
        // are kept for comparison after the reload.
        host.Do("wait 35.5");
        int left = Skills.coolTimeManager.coolTimeRemaining[1];
        host.Do("press CryDataTest ControlSave");

        host = Host.Start("Idle", dir);
        host.Do("wait 1.1");
        Assert.True(Skills.skills[1].isReleased);
        Assert.Contains("SealButton1: inactive", host.Do("show SealButton1"));
        Assert.Equal(3, Skills.skills[3].currentLevel);
        Assert.True(Skills.coolTimeManager.coolTimeOn[1]);
        // The cooldown resumes from the saved value: one more tick during the 1.1-second wait
        // gives left - 1, shown as "01:5x".
        Assert.Equal(left - 1, Skills.coolTimeManager.coolTimeRemaining[1]);
        Assert.Contains("01:5", host.Do("show TimeText1"));
        Assert.Contains("fill 0.5", host.Do("show Overlay0"));
        Assert.Contains("fill 0.5", host.Do("show Overlay4"));
        Assert.Contains("\"2/4\"", host.Do("show GoldenFlowerNumberText"));
    }

    [Fact]
    public void NatureTouchComesBackRunningSpentOrRefilledAfterARestart()
    {
        string dir = Path.Combine(Path.GetTempPath(), "nature-" + System.Guid.NewGuid().ToString("N"));
        Host host = Host.Start("Idle", dir);
        host.Do("press SkillManager StartNatureTouch");
        host.Do("wait 10.5");
        host.Do("press CryDataTest ControlSave");

        // Still running: it goes on with the time it had left, then needs an ad.
        host = Host.Start("Idle", dir);
        // 10.5 seconds into the run, the reload brings it back active with exactly 20 seconds left
        // and its effect object spawned again.
        Assert.True(Skills.natureTouch.isAlreadyActivating);
        Assert.Equal(20f, Skills.natureTouch.timeRemaining);
        Assert.NotNull(Skills.skillEffectManager.currentObjects[5]);
        // 21 more seconds use up the 20 left, so the next save holds a spent skill.
        host.Do("wait 21");
        host.Do("press CryDataTest ControlSave");

        host = Host.Start("Idle", dir);
        Assert.True(Skills.natureTouch.isOff);
        // While spent, the overlay is fully filled and the ad button offers the refill, which the
        // next save keeps.
        Assert.EndsWith("fill 1", host.Do("show Overlay5"));
        Assert.Contains("AdButton5: active", host.Do("show AdButton5"));
        host.Do("press AdsManager ShowRewardedAd 5");
        host.Do("press CryDataTest ControlSave");

        host = Host.Start("Idle", dir);
        host.Do("press SkillManager StartNatureTouch");
        // The refill survives the restart, so the skill starts again.
        Assert.True(Skills.natureTouch.isAlreadyActivating);
    }

    [Fact]
    public void FeverAndGoldenFlowerNeedAFullGaugeWhichTheSkillEmpties()
    {
        Host host = Host.Start("Idle");
        host.Do("press SkillManager Unseal 0");
        host.Do("press SkillManager Unseal 4");
        Fever fever = (Fever)Skills.skills[0];
        // A tap on the game view cries one tap's tears and feeds the tap mission and the fever
        // gauge; one on the HUD does not.
        host.Do("tap 0 0");
        // Ninety-nine centre taps give 99 tears at one per tap, 99 mission taps and a fever gauge
        // of 99; the tap at 0 0 added nothing.
        for (int i = 0; i < 99; i++) host.Do("tap 960 540");
        Assert.Equal((99L, 99, 99f), (CryDataTest.Instance.tearSum, CryDataTest.Instance.tapCountForMission, fever.tabSum));
        Assert.Contains("\"99\"", host.Do("show TearSumText"));
        // The overlay shows the unfilled part, 1 - 99/100 = 0.01, and fever does not start before
        // the gauge is full.
        Assert.EndsWith("fill 0.01", host.Do("show Overlay0"));
        host.Do("press SkillManager UseSkill 0");
        Assert.False(fever.isActivating);

        // The hundredth tap fills fever, and flowerSum is then set to the full 4 for the golden
        // flower.
        host.Do("tap 960 540");
        ((GoldenFlower)Skills.skills[4]).flowerSum = 4;
        host.Do("press SkillManager UseSkill 0");
        host.Do("press SkillManager UseSkill 4");
        Assert.True(fever.isActivating && Skills.skills[4].isActivating);
        // Each skill empties its gauge when it starts, leaving tabSum at 0 and the flowers at 0/4.
        Assert.Equal(0, fever.tabSum);
        Assert.Contains("\"0/4\"", host.Do("show GoldenFlowerNumberText"));
        Assert.Equal(2, Skills.skillCount);
        // They run without a cooldown: the gauge is what they wait for.
        host.Do("wait 31");
        Assert.False(fever.isActivating);
        Assert.Equal(new[] { false, false, false, false, false }, Skills.coolTimeManager.coolTimeOn);
    }

    [Fact]
    public void UpToFourGoldenFlowersAndATapFeedsTheGauge()
    {
        Host host = Host.Start("Idle");
        // 65 seconds is long enough for the flower count to reach its limit of four and stay
        // there.
        host.Do("wait 65");
        Assert.Equal(4, CryDataTest.Instance.flowerManager.goldenFlowerCount);
        Assert.Contains("(4 of them)", host.Do("show GoldenFlower(Clone)"));

        host.Do("tap 960 540");
        // One tap takes one flower from the list, 4 to 3. It gives one tear and one flower point,
        // so the text reads 1/4 and the overlay 1 - 1/4 = 0.75.
        Assert.Equal(3, CryDataTest.Instance.flowerManager.flowerList.Count);
        Assert.Equal(1, CryDataTest.Instance.tearSum);
        Assert.Contains("\"1/4\"", host.Do("show GoldenFlowerNumberText"));
        Assert.Contains("fill 0.75", host.Do("show Overlay4"));
        Assert.Contains("active", host.Do("show GoldenFlowerEffect(Clone)"));
    }

    [Fact]
    public void AFullGoldenFlowerGaugeTakesNoMorePoints()
    {
        Host host = Host.Start("Idle");
        host.Do("wait 11");
        ((GoldenFlower)Skills.skills[4]).flowerSum = 4;
        // With the gauge already at 4, the tap gains no flower point and no tear, and the flower
        // count ends at 0.
        host.Do("tap 960 540");
        Assert.Equal(0, CryDataTest.Instance.flowerManager.goldenFlowerCount);
        Assert.Equal(0, CryDataTest.Instance.tearSum);
        Assert.Equal(4, ((GoldenFlower)Skills.skills[4]).flowerSum);
    }
}
