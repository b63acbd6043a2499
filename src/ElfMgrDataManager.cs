/*
 * Stores three count arrays for ElfMgrManager in ElfMgr.json as one flat SimpleJSON object. With
 * the default length of 10, keys run from elfNumbers0, elfActiveNumbers0 and elfRestNumbers0 up to
 * index 9. Load fills the arrays, UpdateToElfMgrMainData and RefreshElfMgrData exchange array
 * references with the manager, and SaveElfMgrData rewrites the file.
 */
using UnityEngine;
using LitJson;
using System.IO;

public class ElfMgrDataManager : MonoBehaviour
{
    public ElfMgrManager elfMgrManager;

    public int[] elfNumbers = new int[10];
    public int[] elfActiveNumbers = new int[10];
    public int[] elfRestNumbers = new int[10];

    public void ElfMgrDataLoad()
    {
        // Before the first save there is no file, and the counts keep their defaults of zero.
        string filePath = Application.persistentDataPath + "/ElfMgr.json";
        if (!File.Exists(filePath)) return;
        string jsonData = File.ReadAllText(filePath);

        // The cast requires the file's top level to be a JSON object; anything else throws an
        // InvalidCastException.
        SimpleJSON.JSONObject playerJson = (SimpleJSON.JSONObject)SimpleJSON.JSON.Parse(jsonData);

        // All three arrays are indexed up to elfNumbers.Length, so the other two must be at least
        // as long.
        for (int i = 0; i < elfNumbers.Length; i++)
        {
            string elfNumberKey = "elfNumbers" + i;
            string elfActiveKey = "elfActiveNumbers" + i;
            string elfRestKey = "elfRestNumbers" + i;

            elfNumbers[i] = (int)playerJson[elfNumberKey];
            elfActiveNumbers[i] = (int)playerJson[elfActiveKey];
            elfRestNumbers[i] = (int)playerJson[elfRestKey];
        }
    }

    // ElfMgrDataLoad()에서 불러온 데이터를 ElfMgrManager 속성에 업데이트
    public void UpdateToElfMgrMainData()
    {
        Debug.Log("UpdateToElfMgrMainData입니다");
        // Assigning the arrays shares them, so edits made through the manager are visible here
        // even before RefreshElfMgrData runs.
        elfMgrManager.elfNumbers = elfNumbers;
        elfMgrManager.elfActiveNumbers = elfActiveNumbers;
        elfMgrManager.elfRestNumbers = elfRestNumbers;
    }

    // ElfMgrManager에서 새로고침된 데이터를 ElfMgrDataManager 속성에 업데이트
    public void RefreshElfMgrData()
    {
        elfNumbers = elfMgrManager.elfNumbers;
        elfActiveNumbers = elfMgrManager.elfActiveNumbers;
        elfRestNumbers = elfMgrManager.elfRestNumbers;
    }

    public void SaveElfMgrData()
    {
        // A new object is built on each call, so the file holds exactly the keys for the current
        // array lengths.
        SimpleJSON.JSONObject jsonObject = new SimpleJSON.JSONObject();

        // 엘프 수 데이터를 JSON 객체에 추가합니다.
        for (int i = 0; i < elfNumbers.Length; i++)
        {
            string elfNumberKey = "elfNumbers" + i;
            string elfActiveKey = "elfActiveNumbers" + i;
            string elfRestKey = "elfRestNumbers" + i;

            jsonObject.Add(elfNumberKey, elfNumbers[i]);
            jsonObject.Add(elfActiveKey, elfActiveNumbers[i]);
            jsonObject.Add(elfRestKey, elfRestNumbers[i]);

        }

        string filePath = Application.persistentDataPath + "/ElfMgr.json";
        File.WriteAllText(filePath, jsonObject.ToString());
    }
}
