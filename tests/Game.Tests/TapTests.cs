/*
 * Plays the Tap scene through Host commands. It checks tapping for tear points, the flying tears
 * and rising text, level-ups and their costs, the elf, tree and blossoms, and small UI controls.
 * Helpers read field values and object states from the last line of the host's show output, and
 * reach a level by tapping the girl until a level-up can be paid. Object positions are turned into
 * screen points so taps land on them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The tap scene, played through the host's commands.</summary>
public class TapTests
{
    /// <summary>
    /// The screen centre, where the girl is tapped.
    /// </summary>
    const string Girl = "tap 960 540";

    /// <summary>
    /// Show keeps the last line of the host's output. Val takes the text after the last " = ",
    /// which is a field's printed value, and Sum parses GameManager.tearPointSum from it as a
    /// float.
    /// </summary>
    static string Show(Host h, string what) => h.Do("show " + what).Split('\n').Last();
    static string Val(Host h, string field) => Show(h, field).Split(" = ").Last();
    static float Sum(Host h) => float.Parse(Val(h, "GameManager.tearPointSum"));

    static void Taps(Host h, int n)
    {
        for (int i = 0; i < n; i++) h.Do(Girl);
    }

    // Taps the girl until the level-up can be paid, presses it, until the level is reached.
    static void LevelUp(Host h, string what, int level)
    {
        // "tear" becomes GameManager.canTearLevelUp. Each step pays the level-up when it is
        // allowed or taps for more points. The loop stops at the target level or after 1000 steps,
        // so an unreachable level cannot hang the test.
        string can = "GameManager.can" + char.ToUpper(what[0]) + what.Substring(1) + "LevelUp";
        for (int i = 0; i < 1000 && int.Parse(Val(h, "GameManager." + what + "Level")) < level; i++)
            h.Do(Val(h, can) == "True" ? "press GameManager " + what + "LevelUp" : Girl);
    }

    /// <summary>
    /// Turns a world position into screen pixels, so a tap command lands on the object.
    /// </summary>
    static Vector2 Screen(GameObject go) => Camera.main.WorldToScreenPoint(go.transform.position);

    [Fact]
    public void TapEarnsTearPointAndRefreshesTheDisplay()
    {
        var h = Host.Start("Tap");
        Assert.Contains("GirlSadFace: inactive", Show(h, "GirlSadFace"));
        h.Do(Girl);
        Assert.Equal(1, Sum(h));
        Assert.Contains("text \"1\"", Show(h, "TearSum"));
        Assert.Contains("fill 0.01", Show(h, "Bar"));
        Assert.Contains("GirlSadFace: active", Show(h, "GirlSadFace"));
        Assert.Contains("active text \"1\"", Show(h, "RisingText(Clone)"));
        Assert.Contains("LeftTear(Clone): active", Show(h, "LeftTear(Clone)"));
        Assert.Contains("RightTear(Clone): active", Show(h, "RightTear(Clone)"));
        Assert.Contains("TearNew: inactive", Show(h, "TearNew"));
        // Ten taps reach the first level-up cost of 10, which shows the new-mark and turns the
        // level-up button yellow.
        Taps(h, 9);
        Assert.Contains("TearNew: active", Show(h, "TearNew"));
        Assert.Equal("True", Val(h, "GameManager.canTearLevelUp"));
        Assert.Equal(Color.yellow, GameManager.Instance.tearLevelUpButton.GetComponent<UnityEngine.UI.Image>().color);
        // Adding 1490 to the 10 gives 1500, shown in thousands with two decimals as 1.50a.
        h.Do("press GameManager AddTearPointToSum 1490");
        h.Do("press GameManager RefreshSumPointIconValue");
        Assert.Contains("text \"1.50a\"", Show(h, "TearSum"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TearsFlyTurnAndBurstOnTheArrivalArea_SadFaceEndsOnTime()
    {
        var h = Host.Start("Tap");
        h.Do(Girl);
        float tapped = Time.time;
        var tears = Object.FindObjectsOfType<TearController>();
        // Each tap launches one left and one right tear.
        Assert.Equal(2, tears.Length);
        h.Do("wait 0.3");
        // 0.3 seconds in, each tear is more than 0.2 units out on its own side and within one
        // degree of upright.
        foreach (var t in tears)
        {
            Assert.True(t.isRight ? t.transform.position.x > 0.2f : t.transform.position.x < -0.2f);
            Assert.True(Quaternion.Angle(t.transform.rotation, Quaternion.identity) < 1f);
        }
        bool blasted = false;
        // Polls every 0.02 seconds, for at most 50 steps or about one second, until every tear is
        // destroyed. It notes whether a burst effect existed at any step; the bursts are gone 0.1
        // seconds later.
        for (int i = 0; i < 50 && tears.Any(t => t != null); i++)
        {
            h.Do("wait 0.02");
            blasted |= Object.FindObjectsOfType<BlastEffectController>().Length > 0;
        }
        Assert.True(tears.All(t => t == null));
        Assert.True(blasted);
        h.Do("wait 0.1");
        Assert.Empty(Object.FindObjectsOfType<BlastEffectController>());
        // Waits until 1.45 seconds after the tap, less the time already spent. The sad face is
        // still on at that point and off 0.05 seconds later.
        h.Do("wait " + (1.45f - (Time.time - tapped)));
        Assert.Contains("GirlSadFace: active", Show(h, "GirlSadFace"));
        h.Do("wait 0.05");
        Assert.Contains("GirlSadFace: inactive", Show(h, "GirlSadFace"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void RisingTextFloatsUpFadesAndGoes()
    {
        var h = Host.Start("Tap");
        h.Do(Girl);
        var text = Object.FindObjectOfType<DisapearringTextController>();
        float y = text.transform.position.y;
        h.Do("wait 1");
        // After one second the text has risen more than 50 units and both text and image are
        // partly transparent. It is destroyed by 4.1 seconds.
        Assert.True(text.transform.position.y > y + 50);
        Assert.True(text.text.color.a < 1 && text.image.color.a < 1);
        h.Do("wait 3.1");
        Assert.True(text == null);
    }

    [Fact]
    public void TearLevelUpsSpendAndUnlockTheElfAtLevelTen()
    {
        var h = Host.Start("Tap");
        LevelUp(h, "tear", 9);
        // The elf stays locked at tear level 9 and unlocks at level 10.
        Assert.Contains("ElfLockedButton: active", Show(h, "ElfLockedButton"));
        LevelUp(h, "tear", 10);
        // At level 10 a tap is worth 11 points.
        Assert.Equal("11", Val(h, "GameManager.tearPoint"));
        Assert.Contains("ElfBornButton: active", Show(h, "ElfBornButton"));
        Assert.Contains("ElfLockedButton: inactive", Show(h, "ElfLockedButton"));
        Assert.Contains("TreeBornButton: inactive", Show(h, "TreeBornButton"));
        h.Do("press GameManager UpdateDIsplayInformationForTearWindow");
        string tap = GlobalWord.Instance.word_Tap, level = GlobalWord.Instance.word_Level;
        Assert.Contains("\"11 / " + tap + "\"", Show(h, "TearPointInItem"));
        Assert.Contains("\"" + level + " 10\"", Show(h, "TearLevelInItem"));
        // The cost grows by half each level and drops the fraction: 10, 15, 22, 33, 49, 73, 109,
        // 163, 244, 366, 549, so level 10 costs 549.
        Assert.Contains("\"549\"", Show(h, "TearCostInItem"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TheHatchedElfWalksEarnsEachSecondAndLevelsUp()
    {
        var h = Host.Start("Tap");
        LevelUp(h, "tear", 10);
        // Ten taps at 11 points bring at least 110, more than the 100 the elf level-up costs.
        Taps(h, 10);
        Assert.True(Sum(h) >= 100);
        h.Do("press GameManager elfLevelUp");
        Assert.Equal("0", Val(h, "GameManager.elfLevel")); // no elf yet
        h.Do("press GameManager UpdateDIsplayInformationForElfWindow");
        Assert.Contains("\"8 / ", Show(h, "ElfPointInItem"));
        h.Do("press GameManager InitElf");
        Assert.Contains("Elf: active", Show(h, "Elf"));
        Assert.Contains("ElfBornButton: inactive", Show(h, "ElfBornButton"));
        Assert.Contains("text \"8\"", Show(h, "ElfPoint"));
        float sum = Sum(h), x = GameManager.Instance.elf.transform.position.x;
        h.Do("wait 1");
        // A hatched elf adds its 8 points once per second and moves meanwhile.
        Assert.Equal(sum + 8, Sum(h));
        Assert.NotEqual(x, GameManager.Instance.elf.transform.position.x);
        h.Do("press GameManager elfLevelUp");
        Assert.Equal("1", Val(h, "GameManager.elfLevel"));
        // Level 1 costs 100. It raises the elf point to 10 and the next cost to 130.
        Assert.Equal(sum + 8 - 100, Sum(h));
        Assert.Contains("text \"10\"", Show(h, "ElfPoint"));
        h.Do("press GameManager UpdateDIsplayInformationForElfWindow");
        Assert.Contains("\"10 / ", Show(h, "ElfPointInItem"));
        Assert.Contains("\"130\"", Show(h, "ElfCostInItem"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TheTreeComesAtTearTenAndElfFive_GoldenHeartsReturn()
    {
        var h = Host.Start("Tap");
        LevelUp(h, "tear", 10);
        h.Do("press GameManager InitElf");
        LevelUp(h, "elf", 4);
        // The tree button stays off at elf level 4 and appears at level 5, once tear level 10 is
        // met.
        Assert.Contains("TreeBornButton: inactive", Show(h, "TreeBornButton"));
        LevelUp(h, "elf", 5);
        Assert.Contains("TreeBornButton: active", Show(h, "TreeBornButton"));
        Assert.Contains("TreeLockedButton: inactive", Show(h, "TreeLockedButton"));
        h.Do("press GameManager InitTree");
        Assert.Contains("Tree: active", Show(h, "Tree"));
        Assert.Contains("TreeLevelUpButton: active", Show(h, "TreeLevelUpButton"));
        var heart = GameObject.Find("SmallHeart");
        var at = Screen(heart);
        float sum = Sum(h);
        // Tapping the heart hides it and scores nothing. It comes back between 3.0 and 3.1 seconds
        // after the tap.
        h.Do("tap " + at.x + " " + at.y);
        Assert.False(heart.activeSelf);
        Assert.Equal(sum, Sum(h));
        h.Do("wait 2.9");
        Assert.False(heart.activeSelf);
        h.Do("wait 0.2");
        Assert.True(heart.activeSelf);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TheElfDropsBlossomsAndABlossomTapEarnsDouble()
    {
        var h = Host.Start("Tap");
        h.Do("press GameManager InitElf");
        // 25 seconds gives the elf time to drop a blossom that has landed within 3 units of the
        // centre.
        h.Do("wait 25");
        var blossom = Object.FindObjectOfType<BlossomController>();
        Assert.NotNull(blossom);
        Assert.True(blossom.isCollided);
        Assert.InRange(blossom.transform.position.x, -3f, 3f);
        var at = Screen(blossom.gameObject);
        float sum = Sum(h);
        h.Do("tap " + at.x + " " + at.y);
        // A blossom tap scores 2, twice a level-0 tap, and removes the blossom.
        Assert.Equal(sum + 2, Sum(h));
        Assert.True(blossom == null);
        Assert.Contains("text \"2\"", Show(h, "RisingText(Clone)"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void SmallControls()
    {
        var h = Host.Start("Tap");
        // Escape opens the quit popup, and QuitGame's output reports the quit.
        h.Do("key Escape");
        Assert.Contains("QuitPopup: active", Show(h, "QuitPopup"));
        Assert.Contains("the game quit", h.Do("press MainManager QuitGame"));

        // The same point toggles the bottom popup open and shut; the tap at 160 840 in between
        // answers with its own text.
        h.Do("tap 1760 840");
        Assert.Contains("BottomPopup: active", Show(h, "BottomPopup"));
        Assert.Contains("대박2", h.Do("tap 160 840"));
        h.Do("tap 1760 840");
        Assert.Contains("BottomPopup: inactive", Show(h, "BottomPopup"));

        h.Do("press CheatOnOff CheatButtonToggle");
        Assert.Contains("CheatButtons: active", Show(h, "CheatButtons"));

        // SetToggleItSelf is pressed before each SwitchOnOff, and each pair flips the TearWindow.
        // By the end of the second pair the sound source has recorded two clips.
        h.Do("press TearWindowButton SetToggleItSelf TearWindow");
        h.Do("press TearWindowButton SwitchOnOff");
        Assert.Contains("TearWindow: active", Show(h, "TearWindow"));
        h.Do("press TearWindowButton SetToggleItSelf TearWindow");
        h.Do("press TearWindowButton SwitchOnOff");
        Assert.Contains("TearWindow: inactive", Show(h, "TearWindow"));
        Assert.Equal(2, GameObject.Find("SoundManager").GetComponent<AudioSource>().played.Count);

        h.Do("press List SetContentByThis");
        Assert.Equal("ScrollView.content = List", Show(h, "ScrollView.content"));
        Assert.Equal("[TearLevelUpButton, ElfLevelUpButton, TreeLevelUpButton]", Val(h, "ButtonGroupController.buttons"));

        var swipe = Object.FindObjectOfType<SwipeManager>();
        // A move of +100 in x and +10 in y from 500 500 counts as a swipe and reads as Right. A
        // move of +10 and +20 is too short.
        swipe.SaveTouchPosition(new Vector3(500, 500));
        Assert.True(swipe.CheckSwipe(new Vector3(600, 510), new Touch()));
        swipe.Swipe(Vector3.zero, new Touch());
        Assert.Equal(SwipeDirection.Right, swipe.Direction);
        Assert.Contains("text \"횡 스와이프\"", Show(h, "SwipeText"));
        Assert.False(swipe.CheckSwipe(new Vector3(510, 520), new Touch()));

        // The level-up effect shown at start is gone after 2 seconds, and none of these controls
        // has scored.
        Assert.Contains("LevelUpEffect: active", Show(h, "LevelUpEffect"));
        h.Do("wait 2");
        Assert.Contains("no object", Show(h, "LevelUpEffect"));
        Assert.Equal(0, Sum(h));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TapsOnUiOrPlainCollidersScoreNothing_EffectAreasDo()
    {
        // Of the three points, only the tear arrival area scores, worth one point like a girl tap.
        var h = Host.Start("Tap");
        h.Do("tap 200 1020"); // the sum text
        Assert.Equal(0, Sum(h));
        Assert.Contains("뭐가있네?", h.Do("tap 960 125")); // the ground
        Assert.Equal(0, Sum(h));
        h.Do("tap 1160 390"); // the tear arrival area
        Assert.Equal(1, Sum(h));
    }

    [Fact]
    public void ALevelUpShowsTheSumInThousandsFromOneThousandOn()
    {
        var h = Host.Start("Tap");
        h.Do("press GameManager AddTearPointToSum 1500");
        h.Do(Girl);
        // 1500 plus one tap is 1501, and the level-up pays 10, leaving 1491. It shows as 1.49a
        // because the display drops digits rather than rounding.
        h.Do("press GameManager tearLevelUp");
        Assert.Contains("text \"1.49a\"", Show(h, "TearSum"));
    }

    [Fact]
    public void TearLevelUpNeedsTheCostWhichGrowsByHalf()
    {
        var h = Host.Start("Tap");
        Taps(h, 9);
        // Nine points are one short of the cost of 10, so the level stays 0. The tenth tap allows
        // the level-up, which spends the whole sum and empties the bar.
        h.Do("press GameManager tearLevelUp");
        Assert.Equal("0", Val(h, "GameManager.tearLevel"));
        h.Do(Girl);
        h.Do("press GameManager tearLevelUp");
        Assert.Equal("1", Val(h, "GameManager.tearLevel"));
        Assert.Equal(0, Sum(h));
        Assert.EndsWith("fill 0", Show(h, "Bar"));
        // These are the costs for levels 1 to 4, each half again the one before with the fraction
        // dropped. Every pass levels up once more.
        foreach (var cost in new[] { "15", "22", "33", "49" })
        {
            h.Do("press GameManager UpdateDIsplayInformationForTearWindow");
            Assert.Contains("\"" + cost + "\"", Show(h, "TearCostInItem"));
            LevelUp(h, "tear", int.Parse(Val(h, "GameManager.tearLevel")) + 1);
        }
    }
}
