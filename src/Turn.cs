/// <summary>
/// Marks whose turn it is, with values me and monster.
/// </summary>
public enum Turn
{
    me, monster
}
