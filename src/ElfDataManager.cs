/*
 * Loads and saves the player's elves as a JSON array in Elf.json under the persistent data path,
 * and moves them to and from ElfManager. ElfDataLoad appends one Elf per array element.
 * UpdateToElfMainData hands the list to the manager as a new array along with the point sum and
 * degree fields, and RefreshElfData copies them back. SaveElfData then serializes the list. Only
 * the list goes to disk.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using System.IO;

public class ElfDataManager : MonoBehaviour
{

    public ElfManager elfManager;

    public List<Elf> elfList = new List<Elf>();

    public long elfPointSum;



    /// <summary>
    /// These four fields and elfPointSum are neither read from nor written to Elf.json. They carry
    /// only what RefreshElfData last copied, or their defaults after a fresh load.
    /// </summary>
    private int maxElfDegreeIndex;
    private int maxElfDegreeIndexOld;
    private string elfHighestDegree;
    private string elfSecondHighestDegree;

    public int[] elfNumbers;
    public int[] elfActiveNumbers;
    public int[] elfRestNumbers;

    public void ElfDataLoad()
    {
        if (File.Exists(Application.persistentDataPath + "/Elf.json"))
        {
            string jsonData = File.ReadAllText(Application.persistentDataPath + "/Elf.json");
            JsonData playerData = JsonMapper.ToObject(jsonData);

            for (int i = 0; i < playerData.Count; i++)
            {
                Elf elfdata = MakeAnElf(i, playerData);
                elfList.Add(elfdata);
            }
        }
        else
        {
            Debug.Log("파일이 존재하지않습니다");
        }
    }

    /// <summary>
    /// Every key is read unconditionally, so the JSON names must match exactly, including the
    /// lowercase i in elfincreasingPointDegree. The long fields go through ToString and long.Parse
    /// so that a value stored as int or long parses alike.
    /// </summary>
    private Elf MakeAnElf(int i, JsonData playerData)
    {
        return new Elf()
        {
            elfName = playerData[i]["elfName"].ToString(),
            elfPoint = long.Parse(playerData[i]["elfPoint"].ToString()),
            elfBasePoint = long.Parse(playerData[i]["elfBasePoint"].ToString()),
            elfBaseDegree = (string)playerData[i]["elfBaseDegree"],
            elfPointDegree = (string)playerData[i]["elfPointDegree"],
            elfLevel = (int)playerData[i]["elfLevel"],
            elfIncreasingPoint = long.Parse(playerData[i]["elfIncreasingPoint"].ToString()),
            elfLevelUpCost = (int)playerData[i]["elfLevelUpCost"],
            elfLevelUpCostDegree = (string)playerData[i]["elfLevelUpCostDegree"],
            elfincreasingPointDegree = (string)playerData[i]["elfincreasingPointDegree"],
            elfIsOn = (bool)playerData[i]["elfIsOn"],
            elfTapNum = (int)playerData[i]["elfTapNum"],
            elfPointForCal = long.Parse(playerData[i]["elfPointForCal"].ToString()),
            originalElfPointForCal = long.Parse(playerData[i]["originalElfPointForCal"].ToString()),
            isFirstSwitch = (int)playerData[i]["isFirstSwitch"],
            originalElfTearPoint = long.Parse(playerData[i]["originalElfTearPoint"].ToString()),
            originalElfLevelUpCost = (int)playerData[i]["originalElfLevelUpCost"],
            originalElfIncreasingPoint = long.Parse(playerData[i]["originalElfIncreasingPoint"].ToString()),

            levelBorned = (int)playerData[i]["levelBorned"],
        };
    }

    // ElfDataLoad()에서 불러온 데이터를 ElfManager 속성에 업데이트
    public void UpdateToElfMainData()
    {
        Debug.Log("ElfManager UpdateToElfMainData");
        elfManager.elfs = elfList.ToArray();
        elfManager.elfPointSum = elfPointSum;
        elfManager.maxElfDegreeIndex = maxElfDegreeIndex;
        elfManager.maxElfDegreeIndexOld = maxElfDegreeIndexOld;
        elfManager.elfHighestDegree = elfHighestDegree;
        elfManager.elfSecondHighestDegree = elfSecondHighestDegree;
    }

    // ElfManager에서 새로고침된 데이터를 ElfDataManager 속성에 업데이트
    public void RefreshElfData()
    {
        elfList.Clear();
        // Clear followed by AddRange makes the list mirror the manager's array. This must run
        // before SaveElfData, or the file gets the list as it was last loaded or refreshed.
        elfList.AddRange(elfManager.elfs);
        elfPointSum = elfManager.elfPointSum;
        maxElfDegreeIndex = elfManager.maxElfDegreeIndex;
        maxElfDegreeIndexOld = elfManager.maxElfDegreeIndexOld;
        elfHighestDegree = elfManager.elfHighestDegree;
        elfSecondHighestDegree = elfManager.elfSecondHighestDegree;
    }


    public void SaveElfData()
    {
        string filePath = Application.persistentDataPath + "/Elf.json";
        JsonData inventoryData = JsonMapper.ToJson(elfList);
        File.WriteAllText(filePath, inventoryData.ToString());

    }
}
