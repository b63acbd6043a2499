/*
 * Persists the watched flags of the chapter 2 to 5 memory pictures as one flat JSON object in
 * MemorySave.json under the persistent data path, with one boolean per key such as
 * chapter3Watched7. Loading fills the local arrays from the file and then pushes them to
 * MemoryManager. Saving expects RefreshMemoryData to have pulled MemoryManager's arrays back
 * first, and then writes all four arrays.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MemoryDataManager : MonoBehaviour
{
    public MemoryManager memoryManager;
    public int chapterSize = 15;
    public bool[] chapter2Watched = new bool[15];
    public bool[] chapter3Watched = new bool[15];
    public bool[] chapter4Watched = new bool[15];
    public bool[] chapter5Watched = new bool[15];


    public void MemoryDataLoad()
    {
        string path = Application.persistentDataPath + "/MemorySave.json";
        // With no save file the arrays keep their current contents and nothing is pushed to
        // MemoryManager.
        if (!File.Exists(path)) return;
        string jsonString = File.ReadAllText(path);
        SimpleJSON.JSONObject jsonObject = (SimpleJSON.JSONObject)SimpleJSON.JSON.Parse(jsonString);

        // All four arrays are indexed up to chapter2Watched.Length, so each must be at least that
        // long; with the default size of 15 the key suffixes run from 0 to 14.
        for (int i = 0; i < chapter2Watched.Length; i++)
        {
            string chapter2KeyName = "chapter2Watched" + i;
            string chapter3KeyName = "chapter3Watched" + i;
            string chapter4KeyName = "chapter4Watched" + i;
            string chapter5KeyName = "chapter5Watched" + i;

            chapter2Watched[i] = jsonObject[chapter2KeyName];
            chapter3Watched[i] = jsonObject[chapter3KeyName];
            chapter4Watched[i] = jsonObject[chapter4KeyName];
            chapter5Watched[i] = jsonObject[chapter5KeyName];

            UpdateToMemoryMainData();

            CryDataTest.Instance.dataManager.storyManager.SetGageFronts();
        }





    }

    public void UpdateToMemoryMainData()
    {
        // Arrays are reference types, so these assignments share the arrays rather than copy them,
        // and flags that MemoryManager sets afterwards are seen here without another call.
        memoryManager.chapter2Watched = chapter2Watched;
        memoryManager.chapter3Watched = chapter3Watched;
        memoryManager.chapter4Watched = chapter4Watched;
        memoryManager.chapter5Watched = chapter5Watched;
    }

    public void RefreshMemoryData()
    {
        chapter2Watched = memoryManager.chapter2Watched;
        chapter3Watched = memoryManager.chapter3Watched;
        chapter4Watched = memoryManager.chapter4Watched;
        chapter5Watched = memoryManager.chapter5Watched;
    }

    public void SaveMemoryData()
    {
        SimpleJSON.JSONObject saveJsonData = new SimpleJSON.JSONObject();

        for (int i = 0; i < chapter2Watched.Length; i++)
        {
            string chapter2KeyName = "chapter2Watched" + i;
            string chapter3KeyName = "chapter3Watched" + i;
            string chapter4KeyName = "chapter4Watched" + i;
            string chapter5KeyName = "chapter5Watched" + i;

            saveJsonData.Add(chapter2KeyName, chapter2Watched[i]);
            saveJsonData.Add(chapter3KeyName, chapter3Watched[i]);
            saveJsonData.Add(chapter4KeyName, chapter4Watched[i]);
            saveJsonData.Add(chapter5KeyName, chapter5Watched[i]);

        }

        string path = Application.persistentDataPath + "/MemorySave.json";
        File.WriteAllText(path, saveJsonData.ToString());
    }


}
