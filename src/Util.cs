using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Helpers shared by the idle game's managers.
/// </summary>
public static class Util
{
    static readonly string[] firstLoadKeys = { "IsFirstDecoLoad", "IsFirstElfCostumeLoad", "IsFirstMemoryLoad" };
    static Dictionary<string, bool> firstLoads;
    static GameObject firstLoadsOfThisRun;

    /// <summary>
    /// The managers set their flag to "true" right after asking, so all flags are read once, at
    /// the first question of the run, and the answers hold until the app quits (a marker object
    /// kept through scene loads tells the run).
    /// </summary>
    static bool IsFirstLoad(string key)
    {
        if (firstLoadsOfThisRun == null)
        {
            firstLoadsOfThisRun = new GameObject("FirstLoadsOfThisRun");
            Object.DontDestroyOnLoad(firstLoadsOfThisRun);
            firstLoads = new Dictionary<string, bool>();
            foreach (string k in firstLoadKeys)
            {
                firstLoads[k] = PlayerPrefs.GetString(k) != "true";
            }
        }
        return firstLoads[key];
    }

    public static bool IsFirstDecoLoad() { return IsFirstLoad("IsFirstDecoLoad"); }
    public static bool IsFirstElfCostumeLoad() { return IsFirstLoad("IsFirstElfCostumeLoad"); }
    public static bool IsFirstMemoryLoad() { return IsFirstLoad("IsFirstMemoryLoad"); }

    // 테스트용: "IsTestLoad" 가 "true" 면 매번 처음처럼 시작합니다.
    public static bool IsTestLoad()
    {
        return PlayerPrefs.GetString("IsTestLoad") == "true";
    }

    /// <summary>
    /// Adds amount (in unit degree) to the tear sum: the smaller unit is brought to the larger one,
    /// then the sum moves up a unit while it is too big.
    /// </summary>
    public static void AddBonusTearToTearSum(string degree, long amount)
    {
        CryDataTest cry = CryDataTest.Instance;
        int diff = cry.TextToNumber(degree) - cry.TextToNumber(cry.tearSumDegree);
        for (; diff > 0; diff--)
        {
            cry.tearSum /= 1000;
            cry.tearSumDegree = cry.IntToLetters(cry.TextToNumber(cry.tearSumDegree) + 1);
        }
        for (; diff < 0; diff++)
        {
            amount /= 1000;
        }
        cry.tearSum += amount;
        while (cry.tearSum >= CryDataTest.MaxNumberInDegree)
        {
            cry.DecideDegreeForHighNumber(ref cry.tearSum, ref cry.tearSumDegree);
        }
    }

    // A costume never bought has no on/off array yet: nothing on, nothing off.
    public static int CountOnItem(bool[] items)
    {
        int count = 0;
        if (items == null) return count;
        foreach (bool item in items)
        {
            if (item) count++;
        }
        return count;
    }

    public static int CountOFFItem(bool[] items)
    {
        return items == null ? 0 : items.Length - CountOnItem(items);
    }
}
