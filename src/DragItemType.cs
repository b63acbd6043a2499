/// <summary>
/// Classifies draggable items into ready skills, pets, battle skills, seed kinds and colour
/// products.
/// </summary>
public enum DragItemType
{
    attackSkill_Ready, defenceSkill_Ready, magicSkill_Ready, 
    pet, skill_Battle,
    seeds, seed_tree, seed_grass, seed_flower, color_product
}
