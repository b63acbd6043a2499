/*
 * Keeps a copy of the decoration state and moves it between a caller-supplied SimpleJSON object
 * and DecoManager. DecoDataLoad fills the fields from JSON, UpdateToDecoMainData pushes them to
 * the manager, RefreshDecoData pulls them back, and SaveDecoData writes them out under the same
 * keys.
 */
using UnityEngine;

[System.Serializable]
public class DecoDataManager
{
    public DecoManager decoManager;
    public bool[] isPurchased = new bool[12];
    public bool[] isPlaced = new bool[12];
    public int ownNum;
    public int batchNum;
    public int keepNum;

    public void DecoDataLoad(SimpleJSON.JSONObject playerJson)
    {
        Debug.Log("DecoDataLoad");

        // Keys are the field name plus the index, for example isPurchased0 to isPurchased11 for 12
        // slots. The loop length comes from isPurchased, so isPlaced must be at least as long.
        for (int i = 0; i < isPurchased.Length; i++)
        {
            string isPurchasedKey = "isPurchased" + i;
            string isPlacedKey = "isPlaced" + i;
            isPurchased[i] = playerJson[isPurchasedKey];
            isPlaced[i] = playerJson[isPlacedKey];
        }

        ownNum = playerJson["ownNum"];
        batchNum = playerJson["batchNum"];
        keepNum = playerJson["keepNum"];
    }
    public void UpdateToDecoMainData()
    {
        // Arrays are assigned by reference, so the manager and this object share the same two
        // arrays afterwards.
        decoManager.isPurchased = isPurchased;
        decoManager.isPlaced = isPlaced;
        decoManager.ownNum = ownNum;
        decoManager.batchNum = batchNum;
        decoManager.keepNum = keepNum;
    }

    public void RefreshDecoData()
    {
        isPurchased = decoManager.isPurchased;
        isPlaced = decoManager.isPlaced;
        ownNum = decoManager.ownNum;
        batchNum = decoManager.batchNum;
        keepNum = decoManager.keepNum;
    }

    public void SaveDecoData(SimpleJSON.JSONObject jsonObject)
    {
        // 기존 데코 데이터를 JSON 객체에 추가합니다.
        for (int i = 0; i < isPurchased.Length; i++)
        {
            string isPurchasedKey = "isPurchased" + i;
            string isPlacedKey = "isPlaced" + i;
            jsonObject.Add(isPurchasedKey, isPurchased[i]);
            jsonObject.Add(isPlacedKey, isPlaced[i]);
        }
        jsonObject.Add("ownNum", ownNum);
        jsonObject.Add("batchNum", batchNum);
        jsonObject.Add("keepNum", keepNum);
    }


}
