using UnityEngine;

public class GardenAnimalInfo
{
    /// <summary>
    /// Which animal this entry represents, and its position in the animal object list.
    /// </summary>
    public CharType charType;//どの動物か
    public int index; //Animalのリストの中で何番目のオブジェクトを持っているのか
    public GameObject obj; //プレハブ
    public CharacterAI AI; //AI
}
