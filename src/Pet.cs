public enum Pet
{
    /// <summary>
    /// The values are the pet ids kept in petSet: hug adds hearts, the others raise max HP,
    /// attack or defence by half.
    /// </summary>
    hug, heal, attack, defence
}
