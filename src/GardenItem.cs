/*
 * Holds plain data for one garden item: level requirements, quantity limits, saved cost and point
 * values with their unit strings, and multiplier settings. It has no methods and is not a Unity
 * component.
 */
using TMPro;
using UnityEngine;

public class GardenItem
{
    public int requestGardenLevel;
    public int requestTearLevel;
    public int maxQuantity = 1;
    public int greenHeart = 2;
    public int multipleTearNum;
    public int multipleRisingNumWhenPurchased;
    public int currentQuantity;

    public string name;

    public bool isOn;

    public long costSaved = 120;
    public string costDegreeSaved = string.Empty;
    public long teearPointSaved;
    public string teearPointDegreeSaved;

    public long costFee;
    public string costFeeDegree = string.Empty;
    public string type = "tree";
    public long multipleNum = 1;
    public int multipleRisingNumWhenPurchasedIndex;

}
