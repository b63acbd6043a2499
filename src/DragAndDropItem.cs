using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Something the player drags: a skill or pet on the battle-ready screen, a card in battle, a seed
/// or a colour for garden production. The slots that take a drop (skill and pet preset slots,
/// production slots) hold one too: a dropped item leaves its copy there and goes back.
/// </summary>
public class DragAndDropItem : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IDropHandler
{
    public int index;
    public DragItemType type;
    public ColorType colorType;
    public int slotIndex;

    private Vector3 startPosition;

    public void OnBeginDrag(PointerEventData eventData)
    {
        startPosition = transform.position;
        DataMgr.Instance.currentDragItemType = type;
        DataMgr.Instance.currentSelecteColor = colorType;
    }

    public void OnDrag(PointerEventData eventData)
    {
        transform.position = eventData.position;
    }

    /// <summary>
    /// A battle card is played where it is let go (CheckUseSkill reads the pointer), or slides back
    /// to its slot. Anything else goes back at once.
    /// </summary>
    public void OnEndDrag(PointerEventData eventData)
    {
        if (type != DragItemType.skill_Battle)
        {
            transform.position = startPosition;
            return;
        }

        BattleMgr battleMgr = DataMgr.Instance.battleMgr;
        SkillCardMgr card = GetComponent<SkillCardMgr>();
        battleMgr.currentCardInfo = card.cardInfo;
        DataMgr.Instance.selectedSkillIndex = index;
        if (battleMgr.CheckUseSkill())
        {
            battleMgr.MatchingCards();
            battleMgr.UseSkill();
        }
        else
        {
            card.ReturnWhenFail();
        }
    }

    /// <summary>
    /// This item sits in a slot (child 0 of a slot under a slot root). A skill or pet is taken only
    /// if the set does not hold it yet, then the set is read again from the slots. Production slot 0
    /// takes a seed, slots 1 and 2 a colour.
    /// </summary>
    public void OnDrop(PointerEventData eventData)
    {
        DragAndDropItem item = eventData.pointerDrag.GetComponent<DragAndDropItem>();
        Transform slotRoot = transform.parent.parent;
        BattleReadyMgr readyMgr = DataMgr.Instance.battleReadyMgr;

        switch (item.type)
        {
            case DragItemType.attackSkill_Ready:
            case DragItemType.defenceSkill_Ready:
            case DragItemType.magicSkill_Ready:
                if (readyMgr != null && slotRoot == readyMgr.skillPreSetSlotRootTr)
                {
                    DataMgr.Instance.selectedSkillIndex = item.index;
                    if (readyMgr.CheckSkillSet())
                    {
                        Take(item);
                        readyMgr.ReadSkillSet();
                    }
                    else
                    {
                        Debug.Log("skill already set : " + item.index);
                    }
                }
                break;

            case DragItemType.pet:
                if (readyMgr != null && slotRoot == readyMgr.petSlotRootTr)
                {
                    DataMgr.Instance.selectedPetIndex = item.index;
                    if (readyMgr.CheckPetSet())
                    {
                        Take(item);
                        readyMgr.ReadPetSet();
                    }
                    else
                    {
                        Debug.Log("pet already set : " + item.index);
                    }
                }
                break;

            case DragItemType.seed_tree:
            case DragItemType.seed_grass:
            case DragItemType.seed_flower:
                if (slotRoot == UIMgr.Instance.productPanelTr && transform.parent == slotRoot.GetChild(0))
                {
                    Take(item);
                }
                break;

            case DragItemType.color_product:
                if (slotRoot == UIMgr.Instance.productPanelTr && transform.parent != slotRoot.GetChild(0))
                {
                    Take(item);
                }
                break;
        }
    }

    private void Take(DragAndDropItem item)
    {
        index = item.index;
        type = item.type;
        colorType = item.colorType;
        Image img = GetComponent<Image>();
        img.sprite = item.GetComponent<Image>().sprite;
        img.color = Color.white;
    }
}
