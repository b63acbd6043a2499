/*
 * Builds the pre-battle setup screen, where skill cards and pets are placed into battle slots by
 * drag and drop. Awake collects the Image on each card's first child under the three card roots.
 * Start registers this object on DataMgr and runs Initialize, which fills card sprites from
 * DataMgr.cardSpr, tags each card's DragAndDropItem with its id and type, shows the saved skillSet
 * in up to five slots and the saved petSet in up to two, and spawns one petSlot prefab per owned
 * pet. After dragging, ReadSkillSet and ReadPetSet rebuild the saved lists from the slots, and
 * CheckSkillSet and CheckPetSet reject an id that is already in its set.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BattleReadyMgr : MonoBehaviour
{
    [Header("HeroImage")]
    public Image poomFace;
    public Text[] poomStat;

    [Header("baseSlot")]
    public Image[] skillSlotImg;

    [Header("skillSlot")]
    public Image[] skillCardImg_Aattack;
    public Image[] skillCardImag_Defence;
    public Image[] skillCardImag_Magic;
    /// <summary>
    /// ReadSkillSet reads the first five children of this root as slots, each holding a dropped
    /// card as its child 0.
    /// </summary>
    public Transform skillPreSetSlotRootTr; //5개의 하위

    [Header("Drag Drap")]
    public List<DragAndDropItem> dragMgrAttack;
    public List<DragAndDropItem> dragMgrDefence;
    public List<DragAndDropItem> dragMgrMagic;
    public Transform skillCardRootAttack;
    public Transform skillCardRootDefence;
    public Transform skillCardRootMagic;

    [Header("pet Slot")]
    public Transform petSlotRootTr; // 2개 하위
    public Transform petInvenRootTr;
    public GameObject petSlotPrefab;
    public Image[] petSlotImg;

    /// <summary>
    /// These counts are the offsets into cardSpr for each group; for example, defence card 3 uses
    /// cardSpr[3 + 12] = cardSpr[15].
    /// </summary>
    private int count_attack_skill = 12;
    private int count_defence_skill = 12;
    private int count_magic_skill = 5;

    #region 초기화
    void Awake()
    {
        // Loaded from Resources in Awake, so it is ready before Initialize instantiates one copy
        // per owned pet in Start.
        petSlotPrefab = Resources.Load<GameObject>("prefab/petSlot");

        //각스킬을 등록한다 .
        skillCardImg_Aattack = new Image[count_attack_skill];
        skillCardImag_Defence = new Image[count_defence_skill];
        skillCardImag_Magic = new Image[6];

        // A card's visible Image sits on its first child, not on the card itself, and one loop
        // index fills both the attack and the defence arrays.
        for (int i = 0; i < skillCardRootAttack.childCount; i++)
        {
            skillCardImg_Aattack[i] = skillCardRootAttack.GetChild(i).gameObject.transform.GetChild(0).gameObject.GetComponent<Image>();
            skillCardImag_Defence[i] = skillCardRootDefence.GetChild(i).gameObject.transform.GetChild(0).gameObject.GetComponent<Image>();
        }
        for (int i = 0; i < skillCardRootMagic.childCount; i++)
        {
            skillCardImag_Magic[i] = skillCardRootMagic.GetChild(i).gameObject.transform.GetChild(0).gameObject.GetComponent<Image>();
        }
    }

    void Start()
    {
        DataMgr.Instance.battleReadyMgr = this;

        Initialize();
    }

    private void Initialize()
    {
        // Drag indices are the skill ids, 0-based over the whole card list like cardSpr and
        // skillSet: attack 0 to 11, defence 12 to 23, magic 24 to 28.
        for (int i = 0; i < count_attack_skill; i++) //데이터 매니저에서 스프라이트 가져오기
        {
            skillCardImg_Aattack[i].sprite = DataMgr.Instance.cardSpr[i];
            DragAndDropItem drag = skillCardImg_Aattack[i].gameObject.GetComponent<DragAndDropItem>();
            dragMgrAttack.Add(drag);

            //드래그앤 드랍의 정보 세팅
            drag.index = i;
            drag.type = DragItemType.attackSkill_Ready;
        }

        for (int i = 0; i < count_defence_skill; i++) //데이터 매니저에서 스프라이트 가져오기
        {
            skillCardImag_Defence[i].sprite = DataMgr.Instance.cardSpr[i + count_attack_skill];
            DragAndDropItem drag = skillCardImag_Defence[i].gameObject.GetComponent<DragAndDropItem>();
            dragMgrDefence.Add(drag);

            //드래그앤 드랍의 정보 세팅
            drag.index = i + count_attack_skill;
            drag.type = DragItemType.defenceSkill_Ready;
        }

        for (int i = 0; i < count_magic_skill; i++) //데이터 매니저에서 스프라이트 가져오기
        {
            skillCardImag_Magic[i].sprite = DataMgr.Instance.cardSpr[i + count_attack_skill + count_defence_skill];
            DragAndDropItem drag = skillCardImag_Magic[i].gameObject.GetComponent<DragAndDropItem>();
            dragMgrMagic.Add(drag);

            //드래그앤 드랍의 정보 세팅
            drag.index = i + count_attack_skill + count_defence_skill;
            drag.type = DragItemType.magicSkill_Ready;
        }


        // A stored 255 only fades the slot to 10% alpha. Any other id picks the sprite and is
        // copied into the slot's drag index, which lets ReadSkillSet read it back later. For
        // example, skillSet [3, 255] shows cardSpr[3] in slot 0 and a faded slot 1.
        for (int i = 0; i < DataMgr.Instance.gamedata.skillSet.Count; i++)
        {
            //skillSlot은 인덱스가 있는것만 보여준다
            Debug.Log("sprindex :" + DataMgr.Instance.gamedata.skillSet[i]);
            if (DataMgr.Instance.gamedata.skillSet[i] == 255)
            {
                skillSlotImg[i].color = new Vector4(1, 1, 1, 0.1f);
            }
            else
            {
                skillSlotImg[i].color = Color.white;
                skillSlotImg[i].sprite = DataMgr.Instance.cardSpr[DataMgr.Instance.gamedata.skillSet[i]];
                skillSlotImg[i].gameObject.GetComponent<DragAndDropItem>().index = DataMgr.Instance.gamedata.skillSet[i];
            }
        }
        // Slots past the saved count, up to five, get index 255 and are faded; with two saved
        // entries, slots 2 to 4 are cleared.
        for (int i = DataMgr.Instance.gamedata.skillSet.Count; i < 5; i++)
        {
            skillSlotImg[i].gameObject.GetComponent<DragAndDropItem>().index = 255;
            skillSlotImg[i].color = new Vector4(1, 1, 1, 0.1f);
        }



        //펫인벤의 슬롯활성화
        int petCount = DataMgr.Instance.gamedata.pet.Count;

        // Each owned pet gets its own prefab instance. SetParent with worldPositionStays false
        // puts it under the inventory root's layout, and its PetSlotMgr and DragAndDropItem are
        // found among its children.
        for (int i = 0; i < petCount; i++)
        {
            GameObject obj = Instantiate(petSlotPrefab);
            obj.transform.localScale = new Vector3(1, 1, 1);
            obj.transform.SetParent(petInvenRootTr, false);
            PetSlotMgr petSlotMgr =  obj.GetComponentInChildren<PetSlotMgr>();
            petSlotMgr.petIndex = DataMgr.Instance.gamedata.pet[i];

            // 인벤토리의 펫정보 초기화
            if (DataMgr.Instance.gamedata.pet[i] == 255)
            {
                petSlotMgr.petImg.color = new Vector4(1, 1, 1, 0.1f);
            }
            else
            {
                // The pet id is the key into petInfo; that row's icon_idx picks the sprite from
                // iconSpr and its name fills the label.
                int spriteIndex = (int)DataMgr.Instance.petInfo[petSlotMgr.petIndex]["icon_idx"];
                petSlotMgr.petImg.sprite = DataMgr.Instance.iconSpr[spriteIndex];
                petSlotMgr.petName.text = (string)DataMgr.Instance.petInfo[petSlotMgr.petIndex]["name"];
            }

            DragAndDropItem drag = obj.GetComponentInChildren<DragAndDropItem>();
            // The drag index carries the pet id, 255 included, which is the value ReadPetSet
            // collects once the slot is dropped into a battle slot.
            drag.index = DataMgr.Instance.gamedata.pet[i];
            drag.type = DragItemType.pet;
        }


        // Only two battle pet slots exist, so any saved entries past the second are not shown;
        // three entries display the first two.
        int petSetCount = DataMgr.Instance.gamedata.petSet.Count;
        if(petSetCount > 2)
        {
            petSetCount = 2;
        }

        //전투팀슬롯 활성화

        for (int i = 0; i < petSetCount; i++)
        {
            // 255 marks an empty pet slot, as for skills.
            if (DataMgr.Instance.gamedata.petSet[i] == 255) { petSlotImg[i].color = new Vector4(1, 1, 1, 0.1f); continue; }
            petSlotImg[i].color = Color.white;
            int spriteIndex = (int)DataMgr.Instance.petInfo[DataMgr.Instance.gamedata.petSet[i]]["icon_idx"];
            petSlotImg[i].sprite = DataMgr.Instance.iconSpr[spriteIndex];
            petSlotImg[i].gameObject.GetComponent<DragAndDropItem>().index = DataMgr.Instance.gamedata.petSet[i];
        }

        for (int i = petSetCount; i < 2; i++)
        {
            petSlotImg[i].gameObject.GetComponent<DragAndDropItem>().index = 255;
            petSlotImg[i].color = new Vector4(1, 1, 1, 0.1f);
        }
    }
    #endregion

    #region 전투조합 검사
    /// <summary>
    /// Returns false when DataMgr.selectedSkillIndex already appears in skillSet, so each skill can
    /// be slotted only once. An empty set returns true, and the scan continues after a match
    /// without changing the result.
    /// </summary>
    public bool CheckSkillSet()
    {
        //궁합검사 - 한개의 스킬은 한개만 가능하다.
        bool value = true;

        for (int i = 0; i < DataMgr.Instance.gamedata.skillSet.Count; i++) //배틀스킬셋의 인덱스와 나머지 스킬 인덱스를 비교
        {
            if (DataMgr.Instance.selectedSkillIndex == DataMgr.Instance.gamedata.skillSet[i])
            {
                value = false;
            }
        }

        return value;
    }
    /// <summary>
    /// Same rule as CheckSkillSet, applied to selectedPetIndex and petSet.
    /// </summary>
    public bool CheckPetSet()
    {
        bool value = true;

        for(int i = 0; i< DataMgr.Instance.gamedata.petSet.Count; i++)
        {
            if(DataMgr.Instance.selectedPetIndex == DataMgr.Instance.gamedata.petSet[i])
            {
                value = false;
            }
        }

        return value;
    }
    #endregion

    #region 전투조합슬롯에서 스킬셋 배열을 읽어온다.
    /// <summary>
    /// Clears skillSet, then appends the drag index of the card in each of the five slots that has
    /// a child, in slot order. Empty slots are skipped, so the list shrinks: cards in slots 0 and 3
    /// only give a two-entry list, which Initialize later shows in slots 0 and 1.
    /// </summary>
    public void ReadSkillSet()
    {
        DataMgr.Instance.gamedata.skillSet.Clear();

        for (int i = 0; i < 5; i++)
        {
            if(skillPreSetSlotRootTr.GetChild(i).gameObject.transform.childCount>0)
            {
                int index = skillPreSetSlotRootTr.GetChild(i).gameObject.transform.GetChild(0).gameObject.GetComponent<DragAndDropItem>().index;
                Debug.Log("index = : " + index);
                DataMgr.Instance.gamedata.skillSet.Add(index);
            }
        }
    }

    /// <summary>
    /// Same rebuild as ReadSkillSet, over the two battle pet slots into petSet.
    /// </summary>
    public void ReadPetSet()
    {
        DataMgr.Instance.gamedata.petSet.Clear();

        for (int i = 0; i < 2; i++)
        {
            if (petSlotRootTr.GetChild(i).gameObject.transform.childCount > 0)
            {
                int index = petSlotRootTr.GetChild(i).gameObject.transform.GetChild(0).gameObject.GetComponent<DragAndDropItem>().index;
                Debug.Log("index = : " + index);
                DataMgr.Instance.gamedata.petSet.Add(index);
            }
        }
    }
    #endregion
}
