/// <summary>
/// Lists four battle phases: an intro, two battle stages, and a result.
/// </summary>
public enum BattleState
{
    intro, battle_00, battle_01, result
}
