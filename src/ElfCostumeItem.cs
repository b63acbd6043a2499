/// <summary>
/// Holds one costume's shop and usage data, with a default quantity cap of ten.
/// </summary>
public class ElfCostumeItem
{
    public string type;
    public string name;
    public int index;
    public int price;
    public int currentQuantity;
    public bool[] costumeOnOFFBox;
    public int[] elfIndexUsingCostume;
    public long bonusHeart;
    public string bonusHeartDegree;

    public int maxQuantity = 10;
}
