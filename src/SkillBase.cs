using UnityEngine;

/// <summary>
/// What every skill keeps: its level, its cooldowns in minutes by level, whether it is running
/// (and for how long more), whether it is unsealed and whether it changes the weather. The skill's
/// name is its object's name.
/// </summary>
public class SkillBase : MonoBehaviour
{
    public int currentLevel = 1;
    public int[] coolTimes;
    public bool isActivating;
    public float timeRemaining;
    public bool isReleased;
    public bool isWeather;
}
