/// <summary>
/// The golden flower skill fills by tapped golden flowers: flowerSum out of flowerNeedNums by
/// level.
/// </summary>
public class GoldenFlower : SkillBase
{
    public float flowerSum;
    public int[] flowerNeedNums;
}
