/// <summary>
/// Distinguishes four card kinds, from attack and defence to hug and magic.
/// </summary>
public enum CardType
{
    attack, defence, hug, magic
}
