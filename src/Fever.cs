/// <summary>
/// The fever skill fills by taps: tabSum taps so far out of tabNums by level.
/// </summary>
public class Fever : SkillBase
{
    public float tabSum;
    public int[] tabNums;
}
