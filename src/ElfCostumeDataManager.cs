/*
 * Persists elf costume items in three JSON files, hat.json, wing.json and staff.json, under the
 * app's persistent data path, with one list per costume type. ElfCostumeDataLoad reads each file
 * with LitJson and appends the built items to its list. UpdateToElfCostumeMainData copies the
 * lists into ElfCostumeManager as arrays, and RefreshElfCostumeData copies the manager's arrays
 * back. SaveElfCostumeData then serializes each list over its file. The type string builds the
 * file name on both load and save.
 */
using LitJson;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

public class ElfCostumeDataManager : MonoBehaviour
{
    public ElfCostumeManager elfCostumeManager;


    public List<ElfCostumeItem> hatList = new List<ElfCostumeItem>();
    public List<ElfCostumeItem> wingList = new List<ElfCostumeItem>();
    public List<ElfCostumeItem> staffList = new List<ElfCostumeItem>();

    public void ElfCostumeDataLoad()
    {

        LoadByType("hat", hatList);
        LoadByType("wing", wingList);
        LoadByType("staff", staffList);
    }

    /// <summary>
    /// Appends to typeItemList without clearing it, so calling this twice adds the file's items a
    /// second time. A missing file only logs and leaves the list unchanged.
    /// </summary>
    private void LoadByType(string type, List<ElfCostumeItem> typeItemList)
    {
        if (File.Exists(Application.persistentDataPath + "/" + type + ".json"))
        {
            string jsonData = File.ReadAllText(Application.persistentDataPath + "/" + type + ".json");
            JsonData playerData = JsonMapper.ToObject(jsonData);

            for (int i = 0; i < playerData.Count; i++)
            {
                ElfCostumeItem elfCostumeItem = MakeAnElfCostumeItem(i, playerData);
                typeItemList.Add(elfCostumeItem);
            }
        }
        else
        {
            Debug.Log("파일이 존재하지않습니다");
        }
    }

    /// <summary>
    /// Builds one item from element i of the parsed array. Type, index, price, currentQuantity and
    /// maxQuantity are read unconditionally. The remaining fields are set only when their JSON
    /// value is not null.
    /// </summary>
    private ElfCostumeItem MakeAnElfCostumeItem(int i, JsonData playerData)
    {
        ElfCostumeItem elfCostumeItem = new ElfCostumeItem();
        elfCostumeItem.type = (string)playerData[i]["type"];
        if (playerData[i]["name"] != null)
        {
            elfCostumeItem.name = (string)playerData[i]["name"];
        }
        
        elfCostumeItem.index = (int)playerData[i]["index"];
        elfCostumeItem.price = (int)playerData[i]["price"];
        elfCostumeItem.currentQuantity = (int)playerData[i]["currentQuantity"];
        elfCostumeItem.maxQuantity = (int)playerData[i]["maxQuantity"];

        if (playerData[i]["costumeOnOFFBox"] != null)
        {
            bool[] arr = new bool[playerData[i]["costumeOnOFFBox"].Count];
            for (int j = 0; j < playerData[i]["costumeOnOFFBox"].Count; j++)
            {
                arr[j] = (bool)playerData[i]["costumeOnOFFBox"][j];
            }
            elfCostumeItem.costumeOnOFFBox = arr;
        }

        if (playerData[i]["elfIndexUsingCostume"] != null)
        {
            int[] arr = new int[playerData[i]["elfIndexUsingCostume"].Count];
            for (int j = 0; j < playerData[i]["elfIndexUsingCostume"].Count; j++)
            {
                arr[j] = (int)playerData[i]["elfIndexUsingCostume"][j];
            }
            elfCostumeItem.elfIndexUsingCostume = arr;
        }

        if (playerData[i]["bonusHeart"] != null)
        {
            // Reading through the text form with long.Parse accepts the number whether the parser
            // stored it as an int or a long.
            elfCostumeItem.bonusHeart = long.Parse( playerData[i]["bonusHeart"].ToString() );
        }

        if (playerData[i]["bonusHeartDegree"] != null)
        {
            elfCostumeItem.bonusHeartDegree = (string)playerData[i]["bonusHeartDegree"];
        }

        return elfCostumeItem;
    }

    // ElfCostumeDataLoad()에서 불러온 데이터를 ElfCostumeManager 속성에 업데이트
    public void UpdateToElfCostumeMainData()
    {
        // ToArray makes new arrays, so later additions to or removals from the lists do not reach
        // the manager until this runs again.
        elfCostumeManager.hatList = hatList.ToArray();
        elfCostumeManager.wingList = wingList.ToArray();
        elfCostumeManager.staffList = staffList.ToArray();
    }

    // ElfCostumeManager에서 새로고침된 데이터를 ElfCostumeDataManager 속성에 업데이트
    public void RefreshElfCostumeData()
    {
        RefreshByType(elfCostumeManager.hatList, hatList);
        RefreshByType(elfCostumeManager.wingList, wingList);
        RefreshByType(elfCostumeManager.staffList, staffList);
    }

    private void RefreshByType(ElfCostumeItem[] items, List<ElfCostumeItem> typeItemList)
    {
        // Clearing first replaces the list's contents with the manager's array rather than adding
        // to them.
        typeItemList.Clear();
        typeItemList.AddRange(items);
    }

    public void SaveElfCostumeData()
    {
        SaveByType("hat", hatList);
        SaveByType("wing", wingList);
        SaveByType("staff", staffList);

    }

    private void SaveByType(string type, List<ElfCostumeItem> typeItemList)
    {
        // WriteAllText replaces any existing file, so after this call the file holds only the
        // current list.
        string filePath = Application.persistentDataPath + "/" + type + ".json";
        JsonData inventoryData = JsonMapper.ToJson(typeItemList);
        File.WriteAllText(filePath, inventoryData.ToString());
    }

}
