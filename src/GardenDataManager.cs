/*
 * Loads, holds and saves the garden's tree, grass and flower items, with one JSON file per kind
 * under Application.persistentDataPath. GardenDataLoad fills the three lists from disk, and
 * UpdateToGardenMainData hands them to GardenManager as arrays. RefreshGardenData copies
 * GardenManager's current arrays back into the lists, and SaveGardenData writes the lists to the
 * same files. The lists are the state shared between these steps, so a save writes whatever the
 * last load or refresh put in them.
 */
using System.Collections.Generic;
using UnityEngine;

using LitJson;
using SimpleJSON;
using System;

public class GardenDataManager
{
    public GardenManager gardenManager;
    /// <summary>
    /// Each list holds one kind's items in file order; a load appends to it and a refresh replaces
    /// its contents.
    /// </summary>
    public List<GardenItem> treeItemList = new List<GardenItem>();
    public List<GardenItem> grassesItemList = new List<GardenItem>();
    public List<GardenItem> flowersItemList = new List<GardenItem>();
    public GardenDataManager()
    {
    }

    public void GardenDataLoad()
    {
        LoadByType("tree", treeItemList);
        LoadByType("grasses", grassesItemList);
        LoadByType("flowers", flowersItemList);
    }

    /// <summary>
    /// Builds a path such as persistentDataPath + "/tree.json". When that file exists, each element
    /// of its top-level JSON array becomes one GardenItem, appended in order. When the file is
    /// missing, the list is left as it was. Nothing is cleared first, so loading into a non-empty
    /// list puts the new items after the old ones.
    /// </summary>
    private void LoadByType(string type, List<GardenItem> typeItemList)
    {
        string path = Application.persistentDataPath + "/" + type + ".json";

        if (System.IO.File.Exists(path))
        {
            string jsonString = System.IO.File.ReadAllText(path);
            JsonData playerData = JsonMapper.ToObject(jsonString);

            for (int i = 0; i < playerData.Count; i++)
            {
                GardenItem garden = MakeAGardenItem(i, playerData);
                typeItemList.Add(garden);
            }
        }
        else
        {
        }
    }

    private GardenItem MakeAGardenItem(int i, JsonData playerData)
    {
        GardenItem garden = new GardenItem();

        // These keys are read without a presence check, unlike the optional keys further down.
        garden.requestGardenLevel = (int)playerData[i]["requestGardenLevel"];
        garden.requestTearLevel = (int)playerData[i]["requestTearLevel"];
        garden.multipleTearNum = (int)playerData[i]["multipleTearNum"];
        garden.multipleRisingNumWhenPurchased = (int)playerData[i]["multipleRisingNumWhenPurchased"];
        garden.currentQuantity = (int)playerData[i]["currentQuantity"];
        garden.maxQuantity = (int)playerData[i]["maxQuantity"];
        garden.greenHeart = (int)playerData[i]["greenHeart"];
        // The two saved long values are read by parsing their text with long.Parse rather than
        // through an int cast like the fields above.
        garden.teearPointSaved = long.Parse(playerData[i]["teearPointSaved"].ToString());
       
        if (playerData[i].ContainsKey("teearPointDegreeSaved") && playerData[i]["teearPointDegreeSaved"] != null)
        {
            garden.teearPointDegreeSaved = (string)playerData[i]["teearPointDegreeSaved"];
        }

        garden.costSaved = long.Parse(playerData[i]["costSaved"].ToString());

        // Any exception while reading or parsing multipleNum is caught and ignored, so the item
        // keeps its default multipleNum and the load carries on.
        try
        {
            if (playerData[i]["multipleNum"] != null)
            {
                garden.multipleNum = long.Parse(playerData[i]["multipleNum"].ToString());
            }
        }
        catch (Exception)
        {
        }

        if (playerData[i].ContainsKey("costDegreeSaved") && playerData[i]["costDegreeSaved"] != null)
        {
            garden.costDegreeSaved = (string)playerData[i]["costDegreeSaved"];
        }

        garden.multipleRisingNumWhenPurchasedIndex = (int)playerData[i]["multipleRisingNumWhenPurchasedIndex"];
        garden.type = (string)playerData[i]["type"];

        return garden;
    }

    public void UpdateToGardenMainData()
    {
        gardenManager.trees = treeItemList.ToArray();
        gardenManager.grasses = grassesItemList.ToArray();
        gardenManager.flowers = flowersItemList.ToArray();
    }

    public void RefreshGardenData()
    {
        RefreshByType(gardenManager.trees, treeItemList);
        RefreshByType(gardenManager.grasses, grassesItemList);
        RefreshByType(gardenManager.flowers, flowersItemList);
    }

    private void RefreshByType(GardenItem[] items, List<GardenItem> typeItemList)
    {
        // Clear followed by AddRange makes the list an exact mirror of the array's current
        // elements, in the same order.
        typeItemList.Clear();
        typeItemList.AddRange(items);
    }

    //セーブ
    public void SaveGardenData(JSONObject jsonObject)
    {
        SaveByType(jsonObject, "tree", treeItemList);
        SaveByType(jsonObject, "grasses", grassesItemList);
        SaveByType(jsonObject, "flowers", flowersItemList);
    }

    private void SaveByType(JSONObject jsonObject, string type, List<GardenItem> typeItemList)
    {
        string path = Application.persistentDataPath + "/" + type + ".json";

        // Serializes the whole list to the path LoadByType reads and overwrites that file, so the
        // next load returns these items.
        JsonData json = JsonMapper.ToJson(typeItemList);

        System.IO.File.WriteAllText(path, json.ToString());
    }
}
