/*
 * Saves and restores which noona is selected, along with growth, watched and sealed flags for each
 * of five slots, in its own NoonaSave.json under persistentDataPath. NoonaDataLoad reads the file
 * into the fields, and UpdateToNoonaMainData hands them to NoonaManager and StoryManager.
 * RefreshNoonaData takes them back, and SaveNoonaData rewrites the file.
 */
using UnityEngine;

using SimpleJSON;
using System.IO;

public class NoonaDataManager : MonoBehaviour
{
    public NoonaManager noonaManager;
    public StoryManager storyManager;

    public int selectedNoonaNum;
    /// <summary>
    /// One loop over isGrowth.Length indexes all three arrays together, so they must keep the same
    /// length.
    /// </summary>
    public bool[] isGrowth = new bool[5];
    public bool[] isWatched = new bool[5];
    public bool[] isSealed = new bool[5];

    public NoonaDataManager()
    {

    }

    public void NoonaDataLoad()
    {
        string path = Application.persistentDataPath + "/NoonaSave.json";
        // There is no existence check here, so File.ReadAllText throws if the file is missing.
        string jsonString = File.ReadAllText(path);
        JSONObject playerJson = (JSONObject)JSON.Parse(jsonString);

        for (int i = 0; i < isGrowth.Length; i++)
        {
            // Keys carry the slot number, so slot 3's growth flag is stored as "isGrowth3";
            // SaveNoonaData builds the same keys.
            string growthKey = "isGrowth" + i;
            string watchedKey = "isWatched" + i;
            string sealedKey = "isSealed" + i;

            isGrowth[i] = playerJson[growthKey];
            isWatched[i] = playerJson[watchedKey];
            isSealed[i] = playerJson[sealedKey];
        }

        selectedNoonaNum = playerJson["selectedNoonaNum"];
    }

    public void UpdateToNoonaMainData()
    {
        noonaManager.SelectedNoonaNum = selectedNoonaNum;
        noonaManager.isGrowth = isGrowth;
        // Runs after SelectedNoonaNum and isGrowth are assigned, so it sees the loaded values.
        noonaManager.ChangeNoona(0, selectedNoonaNum);
        storyManager.isWatched = isWatched;
        storyManager.isSealed = isSealed;
    }

    public void RefreshNoonaData()
    {
        selectedNoonaNum = noonaManager.SelectedNoonaNum;
        isGrowth = noonaManager.isGrowth;

        isWatched = storyManager.isWatched;
        isSealed = storyManager.isSealed;
    }

    //セーブ
    public void SaveNoonaData()
    {
        // Builds a fresh object rather than taking one from a caller, because this data goes to
        // its own file.
        JSONObject saveObject = new JSONObject();

        for (int i = 0; i < isGrowth.Length; i++)
        {
            string growthKey = "isGrowth" + i;
            string watchedKey = "isWatched" + i;
            string sealedKey = "isSealed" + i;

            saveObject.Add(growthKey, isGrowth[i]);
            saveObject.Add(watchedKey, isWatched[i]);
            saveObject.Add(sealedKey, isSealed[i]);
        }

        saveObject.Add("selectedNoonaNum", selectedNoonaNum);

        string path = Application.persistentDataPath + "/NoonaSave.json";

        System.IO.File.WriteAllText(path, saveObject.ToString());
    }
}
