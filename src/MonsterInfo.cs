using UnityEngine;

/// <summary>
/// A monster in battle, filled from its heartmonInfo row. A class, so BattleMgr changes the list
/// entries in place. currentHP grows as the player hugs it; at max_hp it is won over.
/// </summary>
[System.Serializable]
public class MonsterInfo
{
    public enum SkillType
    {
        attack, strongAttack, defence
    }

    public int max_hp;
    public int currentHP;
    public int decreaseHP;
    public int attack;
    public int attack_ori;
    public int increase_attack;
    public int currentDefence;
    public int defence_ori;
    public int increase_defence;
    public int critical;
    public bool isFirestAttack;
    public GameObject obj;
    public SkillType curerntReservatedSkill;
}
