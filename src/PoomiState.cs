/// <summary>
/// Serializable stats record: level, max and current HP, and attack and defence beside _ori values.
/// </summary>
[System.Serializable]
public struct PoomiState
{
    public int level;
    public int maxHP;
    public int currentHP;
    public int currentAttack;
    public int attack_ori;
    public int currentDefence;
    public int defence_ori;
}
