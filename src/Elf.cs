/// <summary>
/// One elf's data. ElfDataManager writes the elves to Elf.json with LitJson and reads every field
/// back, so the strings start empty (a null string cannot be read back).
/// </summary>
public class Elf
{
    public string elfName = "";
    public long elfPoint;
    public long elfBasePoint;
    public string elfBaseDegree = "";
    public string elfPointDegree = "";
    public int elfLevel;
    public long elfIncreasingPoint;
    public int elfLevelUpCost;
    public string elfLevelUpCostDegree = "";
    public string elfincreasingPointDegree = "";
    public bool elfIsOn; // 태어났는지
    public int elfTapNum;
    public long elfPointForCal;
    public long originalElfPointForCal;
    public int isFirstSwitch;
    public long originalElfTearPoint;
    public int originalElfLevelUpCost;
    public long originalElfIncreasingPoint;
    public int levelBorned; // 태어나면 1
}
