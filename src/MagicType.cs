/// <summary>
/// Names five magic effects: attack and defence buffs, healing, added cost or heart.
/// </summary>
public enum MagicType
{
    buff_att, buff_def, heal, add_cost, add_heart
}
