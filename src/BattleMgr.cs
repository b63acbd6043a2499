/*
 * Runs one turn-based card battle: the player fills a monster's heart bar by playing skill cards
 * until it reaches max_hp, while the monster attacks or guards on its own turns. Start sizes the
 * card row and finds the spawn points, then Initialize builds the player's stats from costume and
 * pet data, deals the first hand and spawns two rounds of monsters. A countdown picks who moves
 * first. A played card is expected to pass through CheckUseSkill, then MatchingCards to fill
 * comboList, then UseSkill, which destroys the cards, calls Battle and refills the hand. Running
 * out of cost hands the turn to the monster through the TurnTimmer coroutine. Clearing both
 * rounds, or losing all HP, ends in BattleEnd and its rewards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// RootTr and cameraMgr are read in Start and Initialize but never assigned in this class, so both
/// must be set on the component before Start runs.
/// </summary>
public class BattleMgr : MonoBehaviour
{
    /// <summary>
    /// Moves from intro to battle_00 at the end of Initialize, to battle_01 when round 0's last
    /// monster falls, and to result in BattleEnd. Battle returns at once in result. While fighting,
    /// battle_00 or battle_01 picks which battle spot the next monster walks to.
    /// </summary>
    public BattleState state;

    [Header ("[ BATTLE ]")]
    public Turn turn;

    /// <summary>
    /// Set true only when the current monster's currentHP reaches its max_hp. It is reset to false
    /// at each countdown and on a loss.
    /// </summary>
    public bool is_win;
    /// <summary>
    /// Marks the end of one fight. It is cleared again when another monster or the next round
    /// follows, so only a final win or a loss leaves it true.
    /// </summary>
    public bool is_endBattle;
    /// <summary>
    /// Refilled to DataMgr.cost at a player-first countdown and after every monster turn. Each play
    /// subtracts the card's cost times the combo size.
    /// </summary>
    public int currentCost;

    /// <summary>
    /// Chosen in Initialize. When true, each round spawns one or two monsters. When false, each
    /// round spawns exactly one.
    /// </summary>
    public bool is_ClearedStage;
    /// <summary>
    /// Index into currentMonsterList of the monster now fighting. It advances after each win and
    /// goes back to 0 when round 1 starts.
    /// </summary>
    public int monIndex;
    /// <summary>
    /// Selects monsterList_round_0 (0) or monsterList_round_1 (1). Reaching 2 ends the battle in a
    /// win.
    /// </summary>
    public int currentRound;

    /// <summary>
    /// Heart counter shown in the UI. Each card removed by UseSkill takes 1 off it. Hug pets and
    /// the add_heart magic card raise it.
    /// </summary>
    public int currentSkillCount;
    private bool isCanUseCard;

    /// <summary>
    /// Multiplier of 1, or 2 after a buff card. Both are reset to 1 only at the end of the
    /// monster's turn, so a buff doubles every later card in the same player turn.
    /// </summary>
    public int buffAttack;
    public int buffDefence;

    public BattleCameraMgr cameraMgr;
    public Transform RootTr;

    [Header ("[ CARD SET ]")]
    public SkillCardInfo currentCardInfo;

    /// <summary>
    /// One flag per hand slot. 1 marks a slot that MoveCards has moved a card into, and 0 a free
    /// slot. UseSkill sets a played card's slot back to 0.
    /// </summary>
    public int[] isEmptySlot;

    private RectTransform recTr;
    /// <summary>
    /// Square card size from Start. Only its x value is used here, to place the spawn point of new
    /// cards.
    /// </summary>
    private Vector2 cellSize;
    /// <summary>
    /// Spawn point for dealt cards, set in Initialize to the left of slot 0. MoveCards then slides
    /// each card from there into its slot.
    /// </summary>
    public Vector3 cardIniPositon;
    /// <summary>
    /// Cards next to the played one that hold the same skill index. Count + 1 multiplies both the
    /// card's effect and its cost in Battle.
    /// </summary>
    public List<GameObject> comboList;
    private GameObject card_prefab;
    private Transform cardRootTr;

    [Header("[ POOM  ]")]
    public GameObject poomObj;

    public GameObject petObj;
    /// <summary>
    /// Player standing spots: [0] for round 0 and [1] for round 1. Both are filled in Start.
    /// </summary>
    public List<Transform> poomTr;
    public PoomiState currentPoomiState;

    /// <summary>
    /// Round 0 fighting spot. monReadyTr_0 holds its two children, where a second monster waits.
    /// </summary>
    public Transform monBattleTr_0;
    public List<Transform> monReadyTr_0;

    public Transform monBattleTr_1;
    public List<Transform> monReadyTr_1;
    /// <summary>
    /// Gap between hand slots in UI units. It is used only in the cell-size formula in Start.
    /// </summary>
    private float spacing = 10f;

    [Header ("[ MONSTER  ]")]
    public List<MonsterInfo> monsterList_round_0 = new List<MonsterInfo>();

    public List<MonsterInfo> monsterList_round_1 = new List<MonsterInfo>();

    /// <summary>
    /// Reassigned to one of the round lists by Battle and ReservateMonsterSkill. It refers to the
    /// same List object, not a copy, so changes to entries affect the round list.
    /// </summary>
    public List<MonsterInfo> currentMonsterList = new List<MonsterInfo>();

    void Awake()
    {
    }

    // Start is called before the first frame update
    void Start()
    {
        // Stays intro until Initialize finishes and sets battle_00.
        state = BattleState.intro;
        // Loaded here because Initialize deals the first hand with it.
        card_prefab = Resources.Load<GameObject>("prefab/card");
        // Registers this manager with DataMgr and marks the game as being in battle.
        DataMgr.Instance.battleMgr = this;
        DataMgr.Instance.currentState = DataMgr.State.battle;
        cardRootTr = UIMgr.Instance.cardtRoot.transform;
        recTr = UIMgr.Instance.cardtRoot.GetComponent<RectTransform>();

        var rootWidth = recTr.rect.width;

        // Splits the card row width into max_showCard equal cells with spacing between them. For
        // example, width 1000 with 5 cards gives (1000 - 10 * 4) / 5 = 192.
        var size = (rootWidth - spacing * (DataMgr.max_showCard - 1)) / DataMgr.max_showCard;

        cellSize = new Vector2(size, size);
        // The same size is also stored on DataMgr.
        DataMgr.Instance.skillCellsize = size;

        UIMgr.Instance.UISET_BattleGame();

        // Expected layout: RootTr child 0 is the round 0 group and child 1 is the round 1 group.
        // In each group, child 0 is the player spot and child 1 is the monster battle spot. That
        // battle spot's first two children are ready spots.
        poomTr.Add(RootTr.GetChild(0).GetChild(0).gameObject.GetComponent<Transform>());
        poomTr.Add(RootTr.GetChild(1).GetChild(0).gameObject.GetComponent<Transform>());

        monBattleTr_0 = RootTr.GetChild(0).GetChild(1).gameObject.GetComponent<Transform>();
        monBattleTr_1 = RootTr.GetChild(1).GetChild(1).gameObject.GetComponent<Transform>();

        // Only two ready spots per round are read. A spawned monster with index i uses ready spot
        // i - 1, and at most two monsters spawn, so only index 0 is ever used.
        monReadyTr_0.Add(RootTr.GetChild(0).GetChild(1).GetChild(0).gameObject.GetComponent<Transform>());
        monReadyTr_0.Add(RootTr.GetChild(0).GetChild(1).GetChild(1).gameObject.GetComponent<Transform>());

        monReadyTr_1.Add(RootTr.GetChild(1).GetChild(1).GetChild(0).gameObject.GetComponent<Transform>());
        monReadyTr_1.Add(RootTr.GetChild(1).GetChild(1).GetChild(1).gameObject.GetComponent<Transform>());

        // Must run after cellSize is set, because Initialize uses it to place cardIniPositon.
        Initialize();

        // Nobody acts until this countdown finishes and picks the first turn.
        StartCoroutine(ReadyBattleCountDown());
    }

    /// <summary>
    /// Resets all per-battle state. It derives the player's stats, deals a fresh hand, builds both
    /// rounds of monsters and reserves the first monster's skill.
    /// </summary>
    private void Initialize()
    {
        buffAttack = 1;
        buffDefence = 1;
        currentRound = 0;
        // Base hearts come from the skill-count level, plus 5 for each hug pet in petSet. For
        // example, level 10 with two hug pets gives 20.
        currentSkillCount = DataMgr.Instance.gamedata.poom_skillCountLV;
        for (int i =0; i< DataMgr.Instance.gamedata.petSet.Count; i++)
        {
            if (DataMgr.Instance.gamedata.petSet[i] == (int)Pet.hug)
            {
                currentSkillCount += 5; ;
            }
        }
        UIMgr.Instance.skillCount.text = currentSkillCount.ToString();

        is_endBattle = false;
        isEmptySlot = new int[DataMgr.max_showCard];
        for (int i = 0; i < DataMgr.max_showCard; i++)
        {
            isEmptySlot[i] = 0;
        }

        UIMgr.Instance.hp_poom.localScale = new Vector3(1, 1, 1);
        UIMgr.Instance.hp_monster.localScale = new Vector3(0, 1, 1);

        GameObject poomPrefab = Resources.Load<GameObject>("prefab/Poom/poom_0");
        poomObj = GameObject.Instantiate(poomPrefab);
        poomObj.transform.localPosition = poomTr[0].localPosition;

        cameraMgr.player = poomObj;
        cameraMgr.Follow();

        // Max HP is the hp value of the three equipped costume parts plus the HP level. Each heal
        // pet then multiplies it by 1.5 and truncates, so 40 becomes 60 with one heal pet and 90
        // with two.
        currentPoomiState.maxHP = (int)DataMgr.Instance.poom_coustumeInfo[DataMgr.Instance.gamedata.poom_acc]["hp"] + (int)DataMgr.Instance.poom_coustumeInfo[DataMgr.Instance.gamedata.poom_back]["hp"]
            + (int)DataMgr.Instance.poom_coustumeInfo[DataMgr.Instance.gamedata.poom_hand]["hp"]+ DataMgr.Instance.gamedata.poom_hpLV;
        for (int i = 0; i < DataMgr.Instance.gamedata.petSet.Count; i++)
        {
            if (DataMgr.Instance.gamedata.petSet[i] == (int)Pet.heal) {
                currentPoomiState.maxHP = (int)(currentPoomiState.maxHP + (currentPoomiState.maxHP * 0.5f));
            }
        }

        currentPoomiState.currentHP = currentPoomiState.maxHP;

        // Base attack is built the same way from the att column plus a level value from gamedata.
        // Each attack pet multiplies it by 1.5.
        currentPoomiState.attack_ori = (int)DataMgr.Instance.poom_coustumeInfo[DataMgr.Instance.gamedata.poom_acc]["att"] + (int)DataMgr.Instance.poom_coustumeInfo[DataMgr.Instance.gamedata.poom_back]["att"]
                                        + (int)DataMgr.Instance.poom_coustumeInfo[DataMgr.Instance.gamedata.poom_hand]["att"]+ DataMgr.Instance.gamedata.poom_healLV;
        for (int i = 0; i < DataMgr.Instance.gamedata.petSet.Count; i++)
        {
            if (DataMgr.Instance.gamedata.petSet[i] == (int)Pet.attack)
            {
                currentPoomiState.attack_ori = (int)(currentPoomiState.attack_ori + (currentPoomiState.attack_ori * 0.5f));
            }
        }
        currentPoomiState.currentAttack = currentPoomiState.attack_ori;

        // Base defence uses the def column and the defence level. Each defence pet multiplies it
        // by 1.5.
        currentPoomiState.defence_ori = (int)DataMgr.Instance.poom_coustumeInfo[DataMgr.Instance.gamedata.poom_acc]["def"] + (int)DataMgr.Instance.poom_coustumeInfo[DataMgr.Instance.gamedata.poom_back]["def"]
                                        + (int)DataMgr.Instance.poom_coustumeInfo[DataMgr.Instance.gamedata.poom_hand]["def"]+ DataMgr.Instance.gamedata.poom_defenceLV;
        for (int i = 0; i < DataMgr.Instance.gamedata.petSet.Count; i++)
        {
            if (DataMgr.Instance.gamedata.petSet[i] ==(int)Pet.defence)
            {
                currentPoomiState.defence_ori = (int)(currentPoomiState.defence_ori + (currentPoomiState.defence_ori * 0.5f));
            }
        }
        currentPoomiState.currentDefence = currentPoomiState.defence_ori;

        monIndex = 0;

        Debug.Log("child count : " + UIMgr.Instance.cardtRoot.transform.childCount);
        // Destroy is deferred to the end of the frame, so each old card is also taken off the row
        // at once; AddSkillList below then numbers only the new hand.
        for (int i = UIMgr.Instance.cardtRoot.transform.childCount - 1; i >= 0; i--)
        {
            GameObject oldCard = UIMgr.Instance.cardtRoot.transform.GetChild(i).gameObject;
            oldCard.transform.SetParent(null, false);
            Destroy(oldCard);
        }

        DataMgr.Instance.currentDragItemType = DragItemType.skill_Battle;

        DataMgr.Instance.current_combo_count = DataMgr.max_showCard;

        // The stage row is read through current_selected_stageIndex. The cleared check below reads
        // currentSelecteStageIndex instead.
        string stageType = (string)DataMgr.Instance.stageInfo[DataMgr.Instance.current_selected_stageIndex]["attrib"];

        GameObject stage = Resources.Load<GameObject>("battleStage/" + stageType);

        // The first cost is set here. The countdown sets it again if the player moves first.
        currentCost = DataMgr.cost;
        UIMgr.Instance.costCount.text = currentCost.ToString();

        var tempx = UIMgr.Instance.card_referenceTr[0].localPosition.x;
        var tempy = UIMgr.Instance.card_referenceTr[0].localPosition.y;
        var tempz = UIMgr.Instance.card_referenceTr[0].localPosition.z;

        // Places new cards max_showCard + 2 cells left of slot 0's reference. For example, slot 0
        // at x = 0, cell 192 and 5 cards gives x = -192 * 7 = -1344, with y and z kept.
        cardIniPositon = new Vector3(tempx - (cellSize.x * (DataMgr.max_showCard+2)), tempy, tempz);
        // Deals a full hand. AddSkillList then numbers the cards and MoveCards slides them in.
        AddSkillList(DataMgr.max_showCard);
        state = BattleState.battle_00;

        // Cleared so that a second Initialize does not add to an old roster.
        monsterList_round_0.Clear();
        monsterList_round_1.Clear();

        // A stage already cleared has a 50% chance of the "cleared" roster, where each round
        // spawns Random.Range(1, 3) monsters. That count is 1 or 2, since the int overload
        // excludes the max. An uncleared stage always gets one monster per round.
        if (DataMgr.Instance.gamedata.isClearStage[DataMgr.Instance.currentSelecteStageIndex] == 1)
        {
            // Rolls 0 to 4 out of 0 to 9, a 50% chance.
            var roll = UnityEngine.Random.Range(0, 10);

            if (roll < 5)
            {
                is_ClearedStage = true;
            }
            else
            {
                is_ClearedStage = false;
            }
        }
        else
        {
            is_ClearedStage = false;
        }

        // Reused by all four spawn loops below.
        GameObject prefab = null;
        GameObject mon = null;
        int count = 0;

        string prefab_title = null;
        if (is_ClearedStage)
        {
            // round 00  -----------------------------------------
            count = UnityEngine.Random.Range(1, 3);
            // Every monster gets the same stats from the heartmonInfo row for currentOpenedStage.
            // currentHP starts at 0 and the player's cards fill it toward max_hp. The first
            // monster stands at the battle spot and the second at ready spot 0.
            for (int i = 0; i < count; i++)
            {
                MonsterInfo monster = new MonsterInfo();
                monster.max_hp = (int)DataMgr.Instance.heartmonInfo[DataMgr.Instance.gamedata.currentOpenedStage]["hp"];
                monster.currentHP = 0;
                monster.decreaseHP = (int)DataMgr.Instance.heartmonInfo[DataMgr.Instance.gamedata.currentOpenedStage]["hp_minus"];
                monster.attack = (int)DataMgr.Instance.heartmonInfo[DataMgr.Instance.gamedata.currentOpenedStage]["att"];
                monster.attack_ori = monster.attack;
                monster.increase_attack = (int)DataMgr.Instance.heartmonInfo[DataMgr.Instance.gamedata.currentOpenedStage]["att_add"];
                monster.currentDefence = (int)DataMgr.Instance.heartmonInfo[DataMgr.Instance.gamedata.currentOpenedStage]["def"];
                monster.defence_ori = monster.currentDefence;
                monster.increase_defence = (int)DataMgr.Instance.heartmonInfo[DataMgr.Instance.gamedata.currentOpenedStage]["def_add"];
                monster.critical = (int)DataMgr.Instance.heartmonInfo[DataMgr.Instance.gamedata.currentOpenedStage]["cri"];
                prefab_title = (string)DataMgr.Instance.heartmonInfo[DataMgr.Instance.gamedata.currentOpenedStage]["prefab"];
                // While this flag is set, ReservateMonsterSkill can only choose a plain attack or
                // a defence.
                monster.isFirestAttack = true;

                prefab = Resources.Load<GameObject>("prefab/Monster/" + prefab_title);

                mon = Instantiate(prefab);
                // Named mon_<round>_<index>, the name DieMonster logs.
                mon.name = "mon_0_" + i;
                if (i == 0)
                {
                    mon.transform.position = monBattleTr_0.position;
                }
                else
                {
                    mon.transform.position = monReadyTr_0[i - 1].position;
                }
                monster.obj = mon;
                monsterList_round_0.Add(monster);
            }

            // round 01  -----------------------------------------
            count = UnityEngine.Random.Range(1, 3);
            // Round 1's roster is rolled on its own, so the two rounds can differ in size. Its
            // monsters spawn now at the round 1 spots and wait there.
            for (int i = 0; i < count; i++)
            {
                MonsterInfo monster = new MonsterInfo();
                monster.max_hp = (int)DataMgr.Instance.heartmonInfo[DataMgr.Instance.gamedata.currentOpenedStage]["hp"];
                monster.currentHP = 0;
                monster.decreaseHP = (int)DataMgr.Instance.heartmonInfo[DataMgr.Instance.gamedata.currentOpenedStage]["hp_minus"];
                monster.attack = (int)DataMgr.Instance.heartmonInfo[DataMgr.Instance.gamedata.currentOpenedStage]["att"];
                monster.attack_ori = monster.attack;
                monster.increase_attack = (int)DataMgr.Instance.heartmonInfo[DataMgr.Instance.gamedata.currentOpenedStage]["att_add"];
                monster.currentDefence = (int)DataMgr.Instance.heartmonInfo[DataMgr.Instance.gamedata.currentOpenedStage]["def"];
                monster.defence_ori = monster.currentDefence;
                monster.increase_defence = (int)DataMgr.Instance.heartmonInfo[DataMgr.Instance.gamedata.currentOpenedStage]["def_add"];
                monster.critical = (int)DataMgr.Instance.heartmonInfo[DataMgr.Instance.gamedata.currentOpenedStage]["cri"];
                prefab_title = (string)DataMgr.Instance.heartmonInfo[DataMgr.Instance.gamedata.currentOpenedStage]["prefab"];
                monster.isFirestAttack = true;

                prefab = Resources.Load<GameObject>("prefab/Monster/" + prefab_title);

                mon = Instantiate(prefab);
                mon.name = "mon_1_" + i;
                if (i == 0)
                {
                    mon.transform.position = monBattleTr_1.position;
                }
                else
                {
                    mon.transform.position = monReadyTr_1[i - 1].position;
                }
                monster.obj = mon;
                monsterList_round_1.Add(monster);
            }
        }
        else
        {
            // An uncleared stage places one monster per round, always on that round's battle spot.
            count = 1;
            // round 00  -----------------------------------------
            for (int i = 0; i < count; i++)
            {
                MonsterInfo monster = new MonsterInfo();
                monster.max_hp = (int)DataMgr.Instance.heartmonInfo[DataMgr.Instance.gamedata.currentOpenedStage]["hp"];
                monster.currentHP = 0;
                monster.decreaseHP = (int)DataMgr.Instance.heartmonInfo[DataMgr.Instance.gamedata.currentOpenedStage]["hp_minus"];
                monster.attack = (int)DataMgr.Instance.heartmonInfo[DataMgr.Instance.gamedata.currentOpenedStage]["att"];
                monster.attack_ori = monster.attack;
                monster.increase_attack = (int)DataMgr.Instance.heartmonInfo[DataMgr.Instance.gamedata.currentOpenedStage]["att_add"];
                monster.currentDefence = (int)DataMgr.Instance.heartmonInfo[DataMgr.Instance.gamedata.currentOpenedStage]["def"];
                monster.defence_ori = monster.currentDefence;
                monster.increase_defence = (int)DataMgr.Instance.heartmonInfo[DataMgr.Instance.gamedata.currentOpenedStage]["def_add"];
                monster.critical = (int)DataMgr.Instance.heartmonInfo[DataMgr.Instance.gamedata.currentOpenedStage]["cri"];
                prefab_title = (string)DataMgr.Instance.heartmonInfo[DataMgr.Instance.gamedata.currentOpenedStage]["prefab"];
                monster.isFirestAttack = true;

                prefab = Resources.Load<GameObject>("prefab/Monster/" + prefab_title);

                mon = Instantiate(prefab);
                mon.name = "mon_0_" + i;
                if (i == 0)
                {
                    mon.transform.position = monBattleTr_0.position;
                }
                else
                {
                    mon.transform.position = monReadyTr_0[i - 1].position;
                }
                monster.obj = mon;
                monsterList_round_0.Add(monster);
            }
            // round 01  -----------------------------------------
            for (int i = 0; i < count; i++)
            {
                MonsterInfo monster = new MonsterInfo();
                monster.max_hp = (int)DataMgr.Instance.heartmonInfo[DataMgr.Instance.gamedata.currentOpenedStage]["hp"];
                monster.currentHP = 0;
                monster.decreaseHP = (int)DataMgr.Instance.heartmonInfo[DataMgr.Instance.gamedata.currentOpenedStage]["hp_minus"];
                monster.attack = (int)DataMgr.Instance.heartmonInfo[DataMgr.Instance.gamedata.currentOpenedStage]["att"];
                monster.attack_ori = monster.attack;
                monster.increase_attack = (int)DataMgr.Instance.heartmonInfo[DataMgr.Instance.gamedata.currentOpenedStage]["att_add"];
                monster.currentDefence = (int)DataMgr.Instance.heartmonInfo[DataMgr.Instance.gamedata.currentOpenedStage]["def"];
                monster.defence_ori = monster.currentDefence;
                monster.increase_defence = (int)DataMgr.Instance.heartmonInfo[DataMgr.Instance.gamedata.currentOpenedStage]["def_add"];
                monster.critical = (int)DataMgr.Instance.heartmonInfo[DataMgr.Instance.gamedata.currentOpenedStage]["cri"];
                prefab_title = (string)DataMgr.Instance.heartmonInfo[DataMgr.Instance.gamedata.currentOpenedStage]["prefab"];
                monster.isFirestAttack = true;

                prefab = Resources.Load<GameObject>("prefab/Monster/" + prefab_title);

                mon = Instantiate(prefab);
                mon.name = "mon_1_" + i;
                if (i == 0)
                {
                    mon.transform.position = monBattleTr_1.position;
                }
                else
                {
                    mon.transform.position = monReadyTr_1[i - 1].position;
                }
                monster.obj = mon;
                monsterList_round_1.Add(monster);
            }
        }


        // Reserves round 0 monster 0's first skill, so it is set before the countdown can start a
        // monster turn.
        ReservateMonsterSkill();
    }

    /// <summary>
    /// Deals count random cards and appends each one as the last child of the card row. It then
    /// renumbers the whole row and starts the slide-in.
    /// </summary>
    private void AddSkillList(int count)
    {
        for (int i = 0; i < count; i++)
        {
            // Draws with replacement from the owned skills, so the same skill can appear several
            // times and form combos. skills_I_have must not be empty.
            var rand = UnityEngine.Random.Range(0, DataMgr.Instance.gamedata.skills_I_have.Count);

            var skillIndex = DataMgr.Instance.gamedata.skills_I_have[rand];

            GameObject card = GameObject.Instantiate(card_prefab);
            card.transform.localScale = new Vector3(0.9f, 0.9f, 1f);
            card.name = "card_" + i;
            // Passing false keeps the card's local values, so the local scale and localPosition
            // set here are what the card shows in the row.
            card.transform.SetParent(cardRootTr, false);
            card.transform.localPosition = cardIniPositon;

            SkillCardMgr skillCardMgr = card.GetComponent<SkillCardMgr>();
            // Index, cost, sprite and name all come from the skill tables for that index.
            skillCardMgr.cardInfo.index = skillIndex;
            skillCardMgr.cardInfo.cost = (int)DataMgr.Instance.skillInfo[skillIndex]["cost"];
            skillCardMgr.img.sprite = DataMgr.Instance.cardSpr[skillIndex];
            skillCardMgr.cardInfo.obj = card;

            // Maps the attrib text to a card type. An unmatched attrib or effect text leaves the
            // prefab's value in place.
            switch ((string)DataMgr.Instance.skillInfo[skillIndex]["attrib"])
            {
                case "hug":
                    skillCardMgr.cardInfo.cardType = CardType.hug;
                    break;

                case "attack":
                    skillCardMgr.cardInfo.cardType = CardType.attack;
                    break;

                case "defence":
                    skillCardMgr.cardInfo.cardType = CardType.defence;
                    break;

                case "magic":
                    skillCardMgr.cardInfo.cardType = CardType.magic;

                    switch((string)DataMgr.Instance.skillInfo[skillIndex]["effect"])
                    {
                        case "buff_att":
                            skillCardMgr.cardInfo.magicType = MagicType.buff_att;
                            break;

                        case "butt_def":
                            skillCardMgr.cardInfo.magicType = MagicType.buff_def;
                            break;

                        case "heal":
                            skillCardMgr.cardInfo.magicType = MagicType.heal;
                            break;

                        case "add_cost":
                            skillCardMgr.cardInfo.magicType = MagicType.add_cost;
                            break;

                        case "add_heart":
                            skillCardMgr.cardInfo.magicType = MagicType.add_heart;
                            break;
                    }

                    break;
            }

            DragAndDropItem dragItem = card.GetComponentInChildren<DragAndDropItem>();
            dragItem.index = skillIndex;
            // The slot is copied before the renumbering loop below runs, so dragItem.slotIndex holds
            // the value cardInfo.slot had at instantiation.
            dragItem.slotIndex = skillCardMgr.cardInfo.slot;
            dragItem.type = DragItemType.skill_Battle;

            var skillName = (string)DataMgr.Instance.skillInfo[skillIndex]["name"];
            skillCardMgr.skillName.text = skillName;
            skillCardMgr.cost.text = skillCardMgr.cardInfo.cost.ToString();
        }
        // Runs after the played cards are gone, so the cards that stay come first in child order
        // and the new ones come last. Numbering by child index shifts the cards that stay to the
        // left over the gaps. MatchingCards needs child i to be slot i. The row must hold at least
        // max_showCard children.
        for (int i = 0; i < DataMgr.max_showCard; i++)
        {
            SkillCardMgr skillCardMgr = UIMgr.Instance.cardtRoot.transform.GetChild(i).gameObject.GetComponent<SkillCardMgr>();
            skillCardMgr.cardInfo.obj.name = "card_" + i;
            skillCardMgr.cardInfo.slot = i;
        }
        // Starts the slide into place.
        MoveCard(DataMgr.max_showCard);
    }

    /// <summary>
    /// Waits three 1-second ticks, then picks the first turn. Rolls 0 to 6 out of 0 to 9 (70%) give
    /// the player the first move with full cost. Otherwise TurnTimmer(3) makes the monster act 3
    /// seconds later.
    /// </summary>
    private IEnumerator ReadyBattleCountDown()
    {
        Debug.Log("count down");
        int time = 3;
        while (true)
        {
            yield return new WaitForSeconds(1f);
            time--;

            if (time <= 0)
            {
                // Cleared so that a win carried over from the previous round cannot count as a new
                // one.
                is_win = false;

                var rand = UnityEngine.Random.Range(0, 10);
                if (rand < 7)
                {
                    currentCost = DataMgr.cost;
                    UIMgr.Instance.costCount.text = currentCost.ToString();
                    turn = Turn.me;
                    Debug.Log("my turn");
                }
                else
                {
                    turn = Turn.monster;
                    Debug.Log("monster turn");
                    StartCoroutine(TurnTimmer(3));
                }
                yield break;
            }
        }
    }

    /// <summary>
    /// Starts MoveCards by name so MoveCards can stop itself by name. StopCoroutine(string) only
    /// stops coroutines that were started with a string.
    /// </summary>
    private void MoveCard(int count)
    {
        StartCoroutine("MoveCards");
    }

    /// <summary>
    /// Every 0.1 s it takes the child at currentSlot and moves it into the lowest free slot not to
    /// its right. For example, with flags 1,0,1,1,1 after slot 1 was played: child 0 stays, child 1
    /// takes slot 1 and clears flags 2 to 4, child 2 then takes slot 2, and so on.
    /// </summary>
    private IEnumerator MoveCards()
    {
        int currentSlot = 0;
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            var targetSlot = 0;
            while (targetSlot < DataMgr.max_showCard)
            {
                // The targetSlot <= currentSlot test keeps a card from moving to the right.
                if (isEmptySlot[targetSlot] == 0 && targetSlot <= currentSlot)
                {
                    // The slot's resting spot comes from the UI reference transforms.
                    Vector3 newpositon = UIMgr.Instance.card_referenceTr[targetSlot].localPosition;

                    // The current slot is cleared before the target is marked, so when target
                    // equals current the slot still ends up marked taken.
                    isEmptySlot[currentSlot] = 0;
                    isEmptySlot[targetSlot] = 1;

                    // The while condition keeps targetSlot below max_showCard, so this break is
                    // never taken.
                    if (targetSlot >= DataMgr.max_showCard)
                    {
                        break;
                    }

                    // Freeing the slots right of the target lets each later card land one slot
                    // right of the one before it.
                    for (int i = targetSlot + 1; i < DataMgr.max_showCard; i++)
                    {
                        isEmptySlot[i] = 0;
                    }
                    // Child index currentSlot is the card being processed. SkillCardMgr.Move
                    // carries out the motion.
                    cardRootTr.GetChild(currentSlot).gameObject.GetComponent<SkillCardMgr>().Move(newpositon);
                    break;
                }

                targetSlot++;
            }
            currentSlot++;

            // Stops after the last slot has been handled.
            if (DataMgr.max_showCard == currentSlot)
            {
                StopCoroutine("MoveCards");
            }
        }
    }

    /// <summary>
    /// 턴 유지 시간
    /// </summary>
    private IEnumerator TurnTimmer(int t)
    {
        // Counts whole seconds. Under Turn.me it ends immediately. Under Turn.monster it waits
        // until t seconds have passed, plays the monster turn through Battle and reserves the next
        // skill if the fight goes on. StopAllCoroutines stops every coroutine running on this
        // component, not only this timer.
        int time = 0;
        while (true)
        {
            yield return new WaitForSeconds(1f);
            time++;
            switch (turn)
            {
                case Turn.me:
                    {
                        Debug.Log("my turn");
                        StopAllCoroutines();
                        break;
                    }
                case Turn.monster:
                    {
                        if (time >= t)
                        {
                            Battle();
                            if (!is_endBattle)
                            {
                                ReservateMonsterSkill();
                            }
                            Debug.Log("end monster turn");
                            StopAllCoroutines();
                        }

                        break;
                    }
            }
        }
    }

    /// <summary>
    /// turn이 바뀔 때 마다 실행
    /// </summary>
    public void Battle()
    {
        // Once BattleEnd has shown the result, a card still in hand plays no further turn.
        if (state == BattleState.result)
        {
            return;
        }

        // Battle reads the round's list itself, so it always works on the list of the current
        // round.
        if (currentRound == 0)
        {
            currentMonsterList = monsterList_round_0;
        }
        else
        {
            currentMonsterList = monsterList_round_1;
        }

        switch (turn)
        {
            case Turn.me:
                {
                    // For a hug or attack card, perCard = value00 * base stat * buff, and total =
                    // perCard * (combo + 1). For example, value00 2, attack 5, buff 2 and two
                    // matching neighbours give 20 * 3 = 60.
                    int perCard = 0;
                    int total = 0;
                    switch (currentCardInfo.cardType)
                    {
                        case CardType.attack:

                            perCard = (int)DataMgr.Instance.skillInfo[currentCardInfo.index]["value00"] * currentPoomiState.attack_ori * buffAttack;
                            total = perCard * (comboList.Count+1);
                            // Attack and hug cards fill the monster's currentHP. The win check
                            // below compares it with max_hp.
                            currentMonsterList[monIndex].currentHP += total;
                            Debug.Log("공격 스킬 사용 ");
                            UIMgr.Instance.ForDebug("공격 스킬 사용 " + turn);

                            UIMgr.Instance.monsterBattleValue.gameObject.SetActive(true);
                            UIMgr.Instance.monsterBattleValue.text = "Heal +" + total;
                            break;

                        case CardType.defence:
                            perCard = (int)DataMgr.Instance.skillInfo[currentCardInfo.index]["value00"] * currentPoomiState.defence_ori * buffDefence;
                            total = perCard * (comboList.Count + 1);
                            // Replaces the player's defence instead of adding to it. The value
                            // lasts until the monster's next attack or the end of its turn.
                            currentPoomiState.currentDefence = total;
                            Debug.Log("방어 스킬 사용 ");
                            UIMgr.Instance.ForDebug("방어 스킬 사용 " + turn);

                            UIMgr.Instance.poomBattleValue.gameObject.SetActive(true);
                            UIMgr.Instance.poomBattleValue.text = "Defence +" + total;
                            break;

                        case CardType.hug:
                            perCard = (int)DataMgr.Instance.skillInfo[currentCardInfo.index]["value00"] * currentPoomiState.attack_ori * buffAttack;
                            total = perCard * (comboList.Count + 1);
                            currentMonsterList[monIndex].currentHP += total;
                            Debug.Log("허그 스킬 사용 ");
                            UIMgr.Instance.ForDebug("허그 스킬 사용 " + turn);

                            UIMgr.Instance.monsterBattleValue.gameObject.SetActive(true);
                            UIMgr.Instance.monsterBattleValue.text = "Heal +" + total;
                            break;

                        // Magic effects ignore the combo size, but the cost below is still
                        // multiplied by it.
                        case CardType.magic:
                            switch (currentCardInfo.magicType)
                            {
                                case MagicType.buff_att:
                                    buffAttack = 2;
                                    Debug.Log("공격력 2배 버프 ");
                                    break;

                                case MagicType.buff_def:
                                    buffDefence = 2;
                                    Debug.Log("방어력 2배 버프 ");
                                    break;

                                case MagicType.heal:
                                    currentPoomiState.currentHP = currentPoomiState.maxHP;
                                    Debug.Log("최대 체력 회복 ");
                                    break;

                                case MagicType.add_cost:
                                    // Added before this card's own cost is taken off. For example,
                                    // 5 cost left and an add_cost card costing 2 with no combo
                                    // leaves 5 + 3 - 2 = 6.
                                    currentCost += 3;
                                    Debug.Log("코스트 3 추가 ");
                                    break;

                                case MagicType.add_heart:
                                    currentSkillCount += 4;
                                    UIMgr.Instance.skillCount.text = currentSkillCount.ToString();
                                    Debug.Log("하트 4 추가 ");
                                    break;
                            }
                            break;
                    }

                    Debug.Log("current cost : " + currentCost);

                    // Every card in the combo pays full price. For example, cost 3 with two
                    // neighbours takes 9.
                    var usedCost = currentCardInfo.cost * (comboList.Count + 1);

                    Debug.Log("used cost : " + usedCost);


                    currentCost -= usedCost;

                    UIMgr.Instance.costCount.text = currentCost.ToString();
                    
                    // Overspending is dropped at 0, and the turn passes to the monster. The
                    // monster's currentDefence returns to defence_ori at that moment.
                    if (currentCost <= 0)
                    {
                        currentCost = 0;
                        turn = Turn.monster;
                        currentMonsterList[monIndex].currentDefence = currentMonsterList[monIndex].defence_ori;
                    }

                    break;
                }
            case Turn.monster:
                {
                    int power = 0;
                    int amount = 0;
                    // Uses the skill reserved at the end of the previous exchange, which is
                    // already shown in monReserveSkill.
                    switch (currentMonsterList[monIndex].curerntReservatedSkill)
                    {
                        case MonsterInfo.SkillType.attack:
                            power = currentMonsterList[monIndex].attack_ori;
                            // Damage is attack minus the player's current defence, never below 0.
                            // For example, attack 10 against defence 4 deals 6, and against
                            // defence 12 it deals 0.
                            amount = power - currentPoomiState.currentDefence;
                            if(amount <= 0)
                            {
                                amount = 0;
                            }
                            currentPoomiState.currentHP -= amount;
                            // A defence card absorbs exactly one hit before the base defence comes
                            // back.
                            currentPoomiState.currentDefence = currentPoomiState.defence_ori;
                            Debug.Log("몬스터 공격 스킬 사용 ");
                            UIMgr.Instance.ForDebug("몬스터 공격  스킬 사용 " + turn);

                            UIMgr.Instance.poomBattleValue.gameObject.SetActive(true);
                            UIMgr.Instance.poomBattleValue.text = "Attack +" + amount;
                            break;

                        case MonsterInfo.SkillType.strongAttack:
                            // A strong attack adds increase_attack to the base before defence is
                            // subtracted.
                            power = currentMonsterList[monIndex].attack_ori + currentMonsterList[monIndex].increase_attack;
                            amount = power - currentPoomiState.currentDefence;
                            if (amount <= 0)
                            {
                                amount = 0;
                            }
                            currentPoomiState.currentHP -= amount;
                            currentPoomiState.currentDefence = currentPoomiState.defence_ori;
                            Debug.Log("몬스터 강한 공격 스킬 사용 ");
                            UIMgr.Instance.ForDebug("몬스터 강한 공격  스킬 사용 " + turn);

                            UIMgr.Instance.poomBattleValue.gameObject.SetActive(true);
                            UIMgr.Instance.poomBattleValue.text = "Attack ++" + amount;
                            break;

                        case MonsterInfo.SkillType.defence:
                            // Sets the monster's defence to defence_ori plus increase_defence. The
                            // player's HP is untouched on this turn.
                            power = currentMonsterList[monIndex].defence_ori + currentMonsterList[monIndex].increase_defence;
                            amount = power;
                            currentMonsterList[monIndex].currentDefence = amount;
                            Debug.Log("몬스터 방어 스킬 사용 ");
                            UIMgr.Instance.ForDebug("몬스터 방어  스킬 사용 " + turn);

                            UIMgr.Instance.monsterBattleValue.gameObject.SetActive(true);
                            UIMgr.Instance.monsterBattleValue.text = "Defence +" + amount;
                            break;
                    }

                    // After any monster action the player's turn starts fresh: full cost, base
                    // defence, and both buffs back to 1.
                    currentCost = DataMgr.cost;
                    UIMgr.Instance.costCount.text = currentCost.ToString() ;
                    currentPoomiState.currentDefence = currentPoomiState.defence_ori;
                    turn = Turn.me;
                    buffAttack = 1;
                    buffDefence = 1;
                    break;
                }
        }

        // hp ui 보여준다
        ShowHP();
        
        // A monster is beaten once its filled currentHP reaches max_hp. It is only deactivated and
        // stays in its list.
        if (currentMonsterList[monIndex].currentHP >= currentMonsterList[monIndex].max_hp)
        {
            is_win = true;
            Debug.Log("win !!!!!!!!!!!");
            is_endBattle = true;
            DieMonster(currentMonsterList[monIndex].obj);
        }

        // HP at or below 0 is a loss. BattleEnd runs at once, and the branch below does nothing
        // because is_win is false.
        if (currentPoomiState.currentHP <= 0)
        {
            is_win = false;
            Debug.Log("lose ");
            is_endBattle = true;
            BattleEnd();
            Debug.Log("is_endBattle ");
        }

        // Only a won monster makes way for the next; a loss has already ended the battle. Once the
        // round's list is used up, round 0 moves to round 1, and passing round 1 ends the whole battle.
        if (is_endBattle && is_win)
        {
            // Moves on to the next entry of the same round's list.
            monIndex++;

            if (currentMonsterList.Count > monIndex)
            {
                Debug.Log("next battle ");
                is_endBattle = false;
                if (state == BattleState.battle_00)
                {
                    // The waiting monster walks from its ready spot to the battle spot of the
                    // current round.
                    currentMonsterList[monIndex].obj.GetComponent<CharacterAI>().MoveChar(monBattleTr_0.position, 0.3f);
                }
                else
                {
                    currentMonsterList[monIndex].obj.GetComponent<CharacterAI>().MoveChar(monBattleTr_1.position, 0.3f);
                }
                ReservateMonsterSkill();
                // The killing card may have used up the cost, which handed the turn to this monster.
                if (turn == Turn.monster)
                {
                    // Without this, a turn passed by the killing blow would start no timer,
                    // because the else branch below is skipped.
                    StartCoroutine(TurnTimmer(2));
                }
            }
            else
            {
                // The round's list is used up, so the battle moves to the next round.
                currentRound++;
                if (currentRound > 1)
                {
                    Debug.Log("end battle ");
                    BattleEnd();
                }
                else
                {
                    Debug.Log("next round ");
                    state = BattleState.battle_01;
                    monIndex = 0;
                    is_endBattle = false;
                    // Reserves round 1 monster 0's skill before the countdown, because the
                    // countdown may start a monster turn right away.
                    ReservateMonsterSkill();
                    NextBattle();
                    // Round 1 monsters have been standing at their spots since Initialize, so only
                    // the player moves over.
                    poomObj.GetComponent<CharacterAI>().MoveChar(poomTr[1].position,0.8f);
                }
            }
        }
        else
        {
            // The player used up the cost on this card, so the monster acts after 2 seconds.
            if (turn == Turn.monster)
            {
                Debug.Log("monster turn");
                StartCoroutine(TurnTimmer(2));
            }
        }
    }

    private void DieMonster(GameObject obj)
    {
        Debug.Log(obj.name + " 비활성");
        // Deactivation hides the monster but keeps its object, so currentMonsterList[monIndex].obj
        // can still be used.
        obj.SetActive(false);
    }

    private void AppearMonster(GameObject obj)
    {
    }

    public void MoveChar()
    {
    }


    private MonsterInfo.SkillType ReservateMonsterSkill()
    {
        // Picks the list for the round in progress, so the reservation applies to the monster now
        // fighting.
        if (currentRound == 0)
        {
            currentMonsterList = monsterList_round_0;
        }
        else
        {
            currentMonsterList = monsterList_round_1;
        }

        // A monster's first reservation has only two outcomes: rolls 0 to 4 give attack and 5 to 9
        // give defence, 50% each.
        if (currentMonsterList[monIndex].isFirestAttack)
        {
            currentMonsterList[monIndex].isFirestAttack = false;
            var roll = UnityEngine.Random.Range(0, 10);
            if (roll < 5)
            {
                currentMonsterList[monIndex].curerntReservatedSkill = MonsterInfo.SkillType.attack;
                Debug.Log("몬스터 공격 스킬 예약 ");
                UIMgr.Instance.monReserveSkill.text = "attack";
            }
            else
            {
                currentMonsterList[monIndex].curerntReservatedSkill = MonsterInfo.SkillType.defence;
                Debug.Log("몬스터 방어 스킬 예약 ");
                UIMgr.Instance.monReserveSkill.text = "defence";
            }
        }
        else
        {
            // Later reservations: rolls 0 to 4 give attack (50%), 5 to 7 give a strong attack
            // (30%), and 8 to 9 give defence (20%).
            var roll = UnityEngine.Random.Range(0, 10);
            if (roll < 5)
            {
                currentMonsterList[monIndex].curerntReservatedSkill = MonsterInfo.SkillType.attack;
                Debug.Log("몬스터 공격 스킬 예약 ");
                UIMgr.Instance.monReserveSkill.text = "attack";
            }
            else if (roll >= 5 && roll <= 7)
            {
                currentMonsterList[monIndex].curerntReservatedSkill = MonsterInfo.SkillType.strongAttack;
                Debug.Log("몬스터 강한 공격 스킬 예약 ");
                UIMgr.Instance.monReserveSkill.text = "strong attack";
            }
            else
            {
                currentMonsterList[monIndex].curerntReservatedSkill = MonsterInfo.SkillType.defence;
                Debug.Log("몬스터 방어 스킬 예약 ");
                UIMgr.Instance.monReserveSkill.text = "defence";
            }
        }

        // The reserved skill is stored on the monster, where Battle's monster turn reads it back.
        return currentMonsterList[monIndex].curerntReservatedSkill;
    }

    public void NextBattle()
    {
        Debug.Log("start NextBattle");
        // Starts a fresh countdown for round 1, which picks the first turn again.
        StartCoroutine(ReadyBattleCountDown());
    }

    public void BattleEnd()
    {
        // Setting result first makes any later Battle call return at once.
        state = BattleState.result;
        string resultText;
        if (is_win)
        {
            resultText = "전투에서 이겼다";
            // Win, loss and total counts are kept in gamedata.
            DataMgr.Instance.gamedata.battle_win++;
        }
        else
        {
            resultText = "전투에서 패했다";
            DataMgr.Instance.gamedata.battle_lose++;
        }
        DataMgr.Instance.gamedata.battle_count++;
        UIMgr.Instance.battle_result.text = resultText;
        UIMgr.Instance.battleResult.SetActive(true);
        // Only the win branch of SetReward adds seeds and hearts to the inventory.
        SetReward(is_win);
    }

    private void SetReward(bool result)
    {
        string goldText = null;
        string seedText = null;
        string heartText = null;
        int gold = 0;
        int seedCount = 0;
        int heartCount = 0;
        if (result)
        {
            // All reward ranges come from the row of the selected stage.
            var gold_min = (int)DataMgr.Instance.stageInfo[DataMgr.Instance.current_selected_stageIndex]["gold_min"];
            var gold_max = (int)(DataMgr.Instance.stageInfo[DataMgr.Instance.current_selected_stageIndex]["gold_max"]);
            var materila_min = (int)(DataMgr.Instance.stageInfo[DataMgr.Instance.current_selected_stageIndex]["material_min"]);
            var materila_max = (int)(DataMgr.Instance.stageInfo[DataMgr.Instance.current_selected_stageIndex]["material_max"]);

            // The + 1 includes gold_max, because the int overload of Random.Range excludes its
            // upper bound.
            gold = UnityEngine.Random.Range(gold_min, gold_max + 1);

            // 획득 확정
            var seedRoll = UnityEngine.Random.Range(0, 3);
            SeedType seedType = SeedType.tree;
            switch (seedRoll)
            {
                case 0:
                    seedType = SeedType.tree;
                    break;

                case 1:
                    seedType = SeedType.grass;
                    break;

                case 2:
                    seedType = SeedType.flower;
                    break;
            }

            // The int overload excludes materila_max, so min 2 and max 5 give 2, 3 or 4.
            seedCount = UnityEngine.Random.Range(materila_min, materila_max);

            // 하트
            var colorRoll = UnityEngine.Random.Range(0, 5);
            ColorType color = ColorType.green;
            switch (colorRoll)
            {
                case 0:
                    color = ColorType.blue;

                    break;

                case 1:
                    color = ColorType.green;

                    break;

                case 2:
                    color = ColorType.red;

                    break;

                case 3:
                    color = ColorType.yellow;

                    break;

                case 4:
                    color = ColorType.rainbow;

                    break;
            }
            // Rolled separately from seedCount, so the two amounts can differ.
            heartCount = UnityEngine.Random.Range(materila_min, materila_max);

            goldText = gold.ToString() + " 골드를 얻었다.";

            string seedName = null;
            switch (seedType)
            {
                case SeedType.tree:
                    seedName = "나무 씨앗 ";
                    DataMgr.Instance.gamedata.productInven.tree_seed += seedCount;
                    break;

                case SeedType.grass:
                    seedName = "풀 씨앗 ";
                    DataMgr.Instance.gamedata.productInven.grass_seed += seedCount;
                    break;

                case SeedType.flower:
                    seedName = "꽃 씨앗 ";
                    DataMgr.Instance.gamedata.productInven.flower_seed += seedCount;
                    break;
            }
            seedText = seedName + "  " + seedCount.ToString() + "  개를 얻었다.";

            string heartName = null;
            switch (color)
            {
                case ColorType.blue:
                    heartName = " 블루 하트";
                    DataMgr.Instance.gamedata.productInven.blue += heartCount;
                    break;

                case ColorType.red:
                    heartName = " 레드 하트";
                    DataMgr.Instance.gamedata.productInven.red += heartCount;
                    break;

                case ColorType.yellow:
                    heartName = " 옐로우 하트";
                    DataMgr.Instance.gamedata.productInven.yellow += heartCount;
                    break;

                case ColorType.green:
                    heartName = " 그린 하트";
                    DataMgr.Instance.gamedata.productInven.green += heartCount;
                    break;

                case ColorType.rainbow:
                    heartName = "무지개 씨앗 ";
                    DataMgr.Instance.gamedata.productInven.rainbow += heartCount;
                    break;
            }
            heartText = heartName + "  " + heartCount.ToString() + "  개를 얻었다.";
        }
        else
        {
            // A loss gives 0 to 9 gold and an empty materials line. The inventory is not changed
            // here.
            gold = UnityEngine.Random.Range(0, 10);
            goldText = gold.ToString() + " ";
            seedText = string.Empty;
            heartText = string.Empty;
        }

        UIMgr.Instance.result_gold.text = goldText;
        UIMgr.Instance.result_material.text = seedText;
        UIMgr.Instance.result_color.text = heartText;

        // Both outcomes pass the rolled gold to UIMgr.ShowCoin.
        UIMgr.Instance.ShowCoin(gold, 0, 0);
    }

    /// <summary>
    /// Checks which half of the screen the card was released over, using the mouse x position and
    /// half of screenX. Attack and attack-buff cards must land on the right half. Defence,
    /// defence-buff and heal cards must land on the left half. Hug, add_cost and add_heart cards
    /// are accepted anywhere. A drop exactly at the middle passes both checks.
    /// </summary>
    public bool CheckUseSkill()
    {
        isCanUseCard = true;
        Debug.Log("use skill index : " + DataMgr.Instance.selectedSkillIndex);
        Vector2 mouse = Input.mousePosition;
        switch (currentCardInfo.cardType)
        {
            case CardType.hug:

                break;

            case CardType.attack:
                if (mouse.x < DataMgr.Instance.screenX / 2)
                {
                    isCanUseCard = false;
                    Debug.Log("잘못된 사용");
                }
                break;

            case CardType.defence:
                if (mouse.x > DataMgr.Instance.screenX / 2)
                {
                    isCanUseCard = false;
                    Debug.Log("잘못된 사용");
                }
                break;

            case CardType.magic:
                switch (currentCardInfo.magicType)
                {
                    case MagicType.buff_att:
                        if (mouse.x < DataMgr.Instance.screenX / 2)
                        {
                            isCanUseCard = false;
                            Debug.Log("잘못된 사용");
                        }
                        break;

                    case MagicType.buff_def:
                    case MagicType.heal:
                        if (mouse.x > DataMgr.Instance.screenX / 2)
                        {
                            isCanUseCard = false;
                            Debug.Log("잘못된 사용");
                        }
                        break;

                    case MagicType.add_cost:
                    case MagicType.add_heart:

                        break;
                }
                break;
        }

        return isCanUseCard;
    }

    /// <summary>
    /// Collects the run of cards with the same skill index touching the played card, first to the
    /// right and then to the left. Each side stops at the first card that differs. For example,
    /// hand 3,7,7,7,2 with slot 2 played adds slots 3 and 1, a combo of 2. Child i must be slot i.
    /// </summary>
    public void MatchingCards()
    {
        var currentSlot = currentCardInfo.slot;

        // Cleared first so that a previous play's combo never carries over.
        comboList.Clear();

        for (int i = currentSlot + 1; i < DataMgr.max_showCard; i++)
        {
            if (i == DataMgr.max_showCard)
            {
                break;
            }

            var card = cardRootTr.GetChild(i).gameObject;
            if (card.GetComponent<SkillCardMgr>().cardInfo.index == currentCardInfo.index)
            {
                comboList.Add(card);
            }
            else
            {
                break;
            }
        }
        for (int i = currentSlot - 1; i > -1; i--)
        {
            if (i < 0)
            {
                break;
            }

            var card = cardRootTr.GetChild(i).gameObject;
            if (card.GetComponent<SkillCardMgr>().cardInfo.index == currentCardInfo.index)
            {
                comboList.Add(card);
            }
            else
            {
                break;
            }
        }
    }

    public void UseSkill()
    {
        Debug.Log("use skill ");

        // Frees each combo card's slot and destroys it. Each removed card costs one heart.
        for (int i = 0; i < comboList.Count; i++)
        {
            var slot = comboList[i].GetComponent<SkillCardMgr>().cardInfo.slot;
            isEmptySlot[slot] = 0;
            Destroy(comboList[i]);
            currentSkillCount--;
        }

        isEmptySlot[currentCardInfo.slot] = 0;
        Destroy(currentCardInfo.obj);
        currentSkillCount--;
        UIMgr.Instance.skillCount.text = currentSkillCount.ToString();

        // Battle runs while comboList still holds the combo, because its Count sets the
        // multiplier. The objects themselves are already queued for destruction.
        Battle();

        // Started by name so the coroutine can stop itself by name.
        StartCoroutine("CheckIsDestroyCard");
    }

    /// <summary>
    /// Waits until the end of the frame, when the objects passed to Destroy in UseSkill are gone
    /// and compare equal to null. Only then are Count + 1 new cards dealt, so they follow the cards
    /// that stay in child order.
    /// </summary>
    private IEnumerator CheckIsDestroyCard()
    {
        bool isAllClean = true;
        while (true)
        {
            yield return new WaitForEndOfFrame();
            for (int i = 0; i < comboList.Count; i++)
            {
                if (comboList[i] != null)
                {
                    isAllClean = false;
                    break;
                }
            }

            if (currentCardInfo.obj != null)
            {
                isAllClean = false;
            }

            if (isAllClean)
            {
                Debug.Log("destory all card. ok");
                // Replaces exactly as many cards as UseSkill removed, so the hand returns to
                // max_showCard.
                AddSkillList(comboList.Count + 1);
                RemoveCardDrop();
                StopCoroutine("CheckIsDestroyCard");
            }
        }
    }

    /// <summary>
    /// Destroys every child under each cardDropTr. Destroy is deferred, so childCount stays the
    /// same during the inner loop and every child is reached.
    /// </summary>
    public void RemoveCardDrop()
    {
        for (int i = 0; i < UIMgr.Instance.cardDropTr.Length; i++)
        {
            for (int j = 0; j < UIMgr.Instance.cardDropTr[i].childCount; j++)
            {
                Destroy(UIMgr.Instance.cardDropTr[i].GetChild(j).gameObject);
            }
        }
    }

    private void ShowHP()
    {
        // Player bar is current / max HP, held at 0 from below. For example, 30 of 60 gives a
        // scale of 0.5.
        float poomRatio = (float)currentPoomiState.currentHP / currentPoomiState.maxHP;

        if(poomRatio <=0 )
        {
            poomRatio = 0;
        }
        UIMgr.Instance.hp_poom.localScale = new Vector3(poomRatio, 1, 1);

        // Monster bar shows how full the monster is, held at 1 from above. For example, 30 of 40
        // gives 0.75, and 50 of 40 gives 1.
        float monsterRatio = (float)currentMonsterList[monIndex].currentHP / currentMonsterList[monIndex].max_hp;

        if (monsterRatio >= 1)
        {
            monsterRatio = 1;
        }

        UIMgr.Instance.hp_monster.localScale = new Vector3(monsterRatio, 1, 1);
    }
}
