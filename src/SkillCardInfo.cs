using UnityEngine;

/// <summary>
/// One battle card: its skill row, cost, kind and the hand slot it sits in. BattleMgr keeps the
/// played card's info in currentCardInfo.
/// </summary>
[System.Serializable]
public class SkillCardInfo
{
    public int index;
    public int cost;
    public GameObject obj;
    public CardType cardType;
    public MagicType magicType;
    public int slot;
}
