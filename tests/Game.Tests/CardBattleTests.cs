/*
 * Drives the card game through Host commands and checks stage selection, the ready screen's skill
 * and pet slots, and battles: dealing, combos, a card dropped on the wrong side, defence and magic
 * cards, monster turns, wins, losses and rounds with several monsters. Each test starts its own
 * host, and most battles go through StartBattle, so the hand is drawn from chosen skill ids. State
 * is read back through the DataMgr.Instance and UIMgr.Instance singletons after each command, and
 * wait takes seconds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Stage map, battle-ready screen and card battle.</summary>
public class CardBattleTests
{
    /// <summary>
    /// These properties read DataMgr.Instance anew on each use, so an assertion sees the instance
    /// in place at that moment rather than one captured before a scene change.
    /// </summary>
    static DataMgr.Gamedata Data => DataMgr.Instance.gamedata;
    static BattleMgr Battle => DataMgr.Instance.battleMgr;

    /// <summary>A battle whose hand is drawn from these skills only, past the countdown (and a monster opening).</summary>
    static Host StartBattle(params int[] skills)
    {
        Host host = Host.Start("maintitle");
        Data.skills_I_have.Clear();
        Data.skills_I_have.AddRange(skills);
        host.Do("scene battle");
        host.Do("wait 7");
        return host;
    }

    /// <summary>
    /// This is the rest position of a hand slot. Cards are compared to it with Vec3Near, which
    /// accepts anything within one unit.
    /// </summary>
    static Vector3 CardPos(int slot) => UIMgr.Instance.card_referenceTr[slot].localPosition;

    [Fact]
    public void StageMapUnlocksOpenedStagesAndAStageLeadsToTheReadyScreen()
    {
        Host host = Host.Start("maintitle");
        // For a new player, stage 3's lock image is hidden and stage 4's is shown, and pressing
        // stage_4 gives host output containing "disabled".
        Assert.False(GameObject.Find("lock_3").GetComponent<Image>().enabled);
        Assert.True(GameObject.Find("lock_4").GetComponent<Image>().enabled);
        Assert.Contains("disabled", host.Do("press stage_4 SelectStage"));

        host.Do("press stage_2 SelectStage");
        Assert.Equal(2, DataMgr.Instance.current_selected_stageIndex);
        Assert.True(UIMgr.Instance.notice_01.activeSelf);
        // OK on the notice moves on to the ready screen. The 0.1 s wait lets that scene load,
        // after which battleReadyMgr exists and the first pet inventory slot holds pet 0.
        host.Do("press UIMgr Click_Notice01_OK");
        host.Do("wait 0.1");
        Assert.NotNull(DataMgr.Instance.battleReadyMgr);
        Assert.Equal(0, DataMgr.Instance.battleReadyMgr.petInvenRootTr.GetChild(0).GetComponent<PetSlotMgr>().petIndex);
    }

    [Fact]
    public void ReadyScreenSetsSkillsAndPetsByDragAndShowsThemAgain()
    {
        Host host = Host.Start("ready2battle");
        host.Do("wait 0.1");
        // 255 marks an empty slot in both skillSet and petSet. Dropping def_0 on slot 3 writes
        // skill 12 there, beside the starting 0, 1 and 13.
        host.Do("drag def_0 skillSlot_3");
        Assert.Equal(new List<int> { 0, 1, 13, 12, 255 }, Data.skillSet);
        host.Do("drag pet(Clone) petSlot_0");
        Assert.Equal(new List<int> { 0, 255 }, Data.petSet);
        Assert.Equal("포옹 펫", GameObject.Find("petName").GetComponent<Text>().text);

        // Reloading the scene checks that the screen redraws from the stored sets: slot 3 shows
        // the card_12 sprite, and the still-empty pet slot 1 is drawn at alpha 0.1.
        host.Do("scene ready2battle");
        host.Do("wait 0.1");
        Assert.Empty(EngineHost.Exceptions);
        Assert.Equal("card_12", GameObject.Find("skillSlot_3").GetComponent<Image>().sprite.name);
        Assert.Equal(0.1f, GameObject.Find("petSlot_1").GetComponent<Image>().color.a, 3);
    }

    [Fact]
    public void ReadyScreenRefusesASkillOrPetAlreadySet()
    {
        Host host = Host.Start("ready2battle");
        host.Do("wait 0.1");
        // The skill list and skillSlot_4's own index stay unchanged, so def_1 is refused. The pet
        // lands in slot 1 and is then refused in slot 0, giving {255, 0}.
        host.Do("drag def_1 skillSlot_4");
        host.Do("drag pet(Clone) petSlot_1");
        host.Do("drag pet(Clone) petSlot_0");
        Assert.Equal(new List<int> { 0, 1, 13, 255, 255 }, Data.skillSet);
        Assert.Equal(255, GameObject.Find("skillSlot_4").GetComponent<DragAndDropItem>().index);
        Assert.Equal(new List<int> { 255, 0 }, Data.petSet);
    }

    [Fact]
    public void BattleDealsCardsPlaysCombosAndIsWonWithRewards()
    {
        Host host = Host.Start("maintitle");
        Data.skills_I_have.Clear();
        Data.skills_I_have.Add(0);
        host.Do("press stage_1 SelectStage");
        host.Do("press UIMgr Click_Notice01_OK");
        host.Do("press UIMgr LoadScene");
        // Two seconds in, all five cards are dealt and card_4 has reached its slot; five more
        // seconds end the countdown on the player's turn.
        host.Do("wait 2");
        Assert.Equal(5, UIMgr.Instance.cardtRoot.transform.childCount);
        Assert.Equal(CardPos(4), GameObject.Find("card_4").transform.localPosition, new Vec3Near());
        host.Do("wait 5");
        Assert.Equal(Turn.me, Battle.turn);

        // Five equal attack cards: one combo of 16 x 5 fills the 60 HP monster.
        int gold = Data.gold;
        host.Do("drag card_2 1500 540");
        // The 80 from the combo exceeds the monster's 60, and the bar's scale stops at 1; round 1
        // follows, and 7 s later the hand is five again.
        Assert.Equal(1f, UIMgr.Instance.hp_monster.localScale.x);
        Assert.Equal("Heal +80", UIMgr.Instance.monsterBattleValue.text);
        Assert.Equal(1, Battle.currentRound);
        host.Do("wait 7");
        Assert.Equal(5, UIMgr.Instance.cardtRoot.transform.childCount);
        host.Do("drag card_0 1500 540");
        Assert.True(UIMgr.Instance.battleResult.activeSelf);
        Assert.Equal("전투에서 이겼다", UIMgr.Instance.battle_result.text);
        Assert.Equal(1, Data.battle_win);
        // The win adds between 12 and 24 gold, both ends included.
        Assert.InRange(Data.gold - gold, 12, 24);

        host.Do("press UIMgr Pause_in_Battle");
        host.Do("press UIMgr Click_Notice01_OK");
        Assert.Equal("garden", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ASecondBattleDealsAFreshHandThatPlaysAsTheFirst()
    {
        Host host = StartBattle(0);
        // Loading battle over a running one must rebuild the hand: names restart at card_0 in
        // child order, and one second after a combo the hand is back to five.
        host.Do("scene battle");
        host.Do("wait 7");
        Transform hand = UIMgr.Instance.cardtRoot.transform;
        Assert.Equal(5, hand.childCount);
        for (int i = 0; i < 5; i++) Assert.Equal("card_" + i, hand.GetChild(i).name);
        host.Do("drag card_2 1500 540");   // five equal attack cards: one combo of 16 x 5
        Assert.Equal("Heal +80", UIMgr.Instance.monsterBattleValue.text);
        host.Do("wait 1");
        Assert.Equal(5, hand.childCount);
    }

    [Fact]
    public void ACardOnTheWrongSideGoesBack()
    {
        Host host = StartBattle(0);
        // At x 300, the side where DefenceAndMagicCardsWork plays its defence cards, an attack
        // card returns to slot 1 within a second, spending none of the 5 cost and leaving the
        // monster at 0 HP.
        host.Do("drag card_1 300 540");
        host.Do("wait 1");
        Assert.Equal(CardPos(1), GameObject.Find("card_1").transform.localPosition, new Vec3Near());
        Assert.Equal(0, Battle.currentMonsterList[0].currentHP);
        Assert.Equal(5, Battle.currentCost);
    }

    [Fact]
    public void DefenceAndMagicCardsWork()
    {
        Host host = StartBattle(13);
        // This change reaches only later draws: the opening hand is all skill 13, and the refill
        // after the first play is all skill 28.
        Data.skills_I_have[0] = 28;
        host.Do("drag card_0 300 540");
        // Five skill-13 cards in one combo give 2 × 7 × 5 = 70 defence and pass the turn. After
        // the monster moves, HP is still full and defence is back to 7.
        Assert.Equal(2 * 7 * 5, Battle.currentPoomiState.currentDefence);
        Assert.Equal(Turn.monster, Battle.turn);
        host.Do("wait 3");
        Assert.Equal(Battle.currentPoomiState.maxHP, Battle.currentPoomiState.currentHP);
        Assert.Equal(7, Battle.currentPoomiState.currentDefence);

        // The refill drew add-heart magic, cast on either side: +4 hearts once for the combo of five.
        int hearts = Battle.currentSkillCount;
        host.Do("drag card_4 1500 540");
        Assert.Equal(hearts - 5 + 4, Battle.currentSkillCount);
    }

    [Fact]
    public void TheMonsterOpeningTheBattleActs()
    {
        // Seed 2: the countdown gives the monster the first turn; its reserved attack comes 3 s later.
        Host host = Host.Start("maintitle");
        host.Do("seed 2");
        host.Do("scene battle");
        host.Do("wait 3.5");
        Assert.Equal(Turn.monster, Battle.turn);
        host.Do("wait 3");
        Assert.Equal(Turn.me, Battle.turn);
        // The expected HP is 121 − (12 − 7) = 116, and the HP bar must shrink below full.
        Assert.Equal(121 - (12 - 7), Battle.currentPoomiState.currentHP);
        Assert.True(UIMgr.Instance.hp_poom.localScale.x < 1f);
    }

    [Fact]
    public void TheBattleEndsInALossWhenThePlayerFalls()
    {
        // Round 0 is won by one combo; the player falls to the round-1 monster.
        Host host = StartBattle(0);
        host.Do("drag card_0 1500 540");
        host.Do("wait 7");
        Assert.Equal(1, Battle.currentRound);
        // Forcing 1 HP, the monster's turn and a reserved attack, then pressing BattleTest, makes
        // the round-1 monster's attack land without playing a round out.
        Battle.currentPoomiState.currentHP = 1;
        Battle.turn = Turn.monster;
        Battle.currentMonsterList[0].curerntReservatedSkill = MonsterInfo.SkillType.attack;
        int gold = Data.gold;
        host.Do("press UIMgr BattleTest");
        Assert.Equal(0f, UIMgr.Instance.hp_poom.localScale.x);
        Assert.Equal("전투에서 패했다", UIMgr.Instance.battle_result.text);
        Assert.Equal(1, Data.battle_lose);
        Assert.Equal(1, Data.battle_count);
        // A loss pays 0 to 9 gold and counts once in both battle_lose and battle_count.
        Assert.InRange(Data.gold - gold, 0, 9);

        host.Do("wait 1");
        host.Do("drag card_1 1500 540");   // a card left in hand no longer counts the battle again
        host.Do("wait 3");
        Assert.Equal(1, Data.battle_lose);
        Assert.Equal(1, Data.battle_count);
    }

    [Fact]
    public void AReplayedClearedStageFieldsEachRoundAndEachNextMonsterHasAMoveAndActs()
    {
        // Play marks no stage cleared, so stage 0 is marked here. Seed 2: the cleared roster, two
        // monsters in round 0 and one in round 1; the player opens.
        Host host = Host.Start("maintitle");
        Data.isClearStage[0] = 1;
        Data.skills_I_have.Clear();
        Data.skills_I_have.Add(0);
        host.Do("seed 2");
        host.Do("scene battle");
        // The rosters are read straight after the scene command, before any wait, so they exist as
        // soon as the battle scene is built.
        Assert.Equal(2, Battle.monsterList_round_0.Count);
        Assert.Single(Battle.monsterList_round_1);
        host.Do("wait 7");

        // One combo of five wins the first monster and spends the cost: the second steps up and acts.
        host.Do("drag card_0 1500 540");
        // monIndex 1 is the second round-0 monster. isFirestAttack false shows it has used its
        // move, and 2.5 s later the turn is back with the player.
        Assert.Equal(1, Battle.monIndex);
        Assert.Equal(Turn.monster, Battle.turn);
        Assert.False(Battle.monsterList_round_0[1].isFirestAttack);
        host.Do("wait 2.5");
        Assert.Equal(Turn.me, Battle.turn);

        host.Do("drag card_0 1500 540");
        Assert.Equal(1, Battle.currentRound);
        Assert.False(Battle.monsterList_round_1[0].isFirestAttack);
        Assert.Equal("attack", UIMgr.Instance.monReserveSkill.text);   // the last monster's was "strong attack"
        // No exception may be logged anywhere in the run, including the round change.
        Assert.Empty(EngineHost.Exceptions);
    }

    /// <summary>
    /// This comparer counts two positions as equal when they are less than one unit apart.
    /// GetHashCode is constant because a distance tolerance cannot give near vectors matching
    /// hashes any other way.
    /// </summary>
    class Vec3Near : IEqualityComparer<Vector3>
    {
        public bool Equals(Vector3 a, Vector3 b) => Vector3.Distance(a, b) < 1f;
        public int GetHashCode(Vector3 v) => 0;
    }
}
