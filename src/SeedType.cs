/// <summary>
/// Names the three seed kinds: tree, grass and flower.
/// </summary>
public enum SeedType
{
    tree, grass, flower
}
