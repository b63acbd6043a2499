/// <summary>
/// Classifies characters into four kinds, with poom, fairy, pet and monster values.
/// </summary>
public enum CharType
{
    poom, fairy, pet, monster
}
