/// <summary>
/// Pairs each of tree, grass and flower with a colour or rare, giving fifteen values, plus obje.
/// </summary>
public enum HierarchyType
{
    tree_green, tree_yellow, tree_blue, tree_red, tree_rare,
    grass_green, grass_yellow, grass_blue, grass_red, grass_rare,
    flower_green, flower_yellow, flower_blue, flower_red, flower_rare,
    obje
}
