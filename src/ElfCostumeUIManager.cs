/*
 * Holds the inspector references that NoonaCostumeManager writes into: per-item quantity, on/off
 * count, name, bonus and cost texts for hats, wings and staffs, plus the costume model roots.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

/// <summary>
/// Holds the shop texts and costume roots; every per-item array is indexed by the item index, from
/// 0 to 9.
/// </summary>
public class ElfCostumeUIManager : MonoBehaviour
{
    
    public TextMeshProUGUI[] hatQuantityTexts;
    public TextMeshProUGUI[] hatActiveNumTexts;
    public TextMeshProUGUI[] hatNameTexts;
    public TextMeshProUGUI[] hatBonusTexts;
    public TextMeshProUGUI[] hatCostTexts;

    public TextMeshProUGUI[] wingQuantityTexts;
    public TextMeshProUGUI[] wingActiveNumTexts;
    public TextMeshProUGUI[] wingNameTexts;
    public TextMeshProUGUI[] wingBonusTexts;
    public TextMeshProUGUI[] wingCostTexts;

    public TextMeshProUGUI[] staffQuantityTexts;
    public TextMeshProUGUI[] staffActiveNumTexts;
    public TextMeshProUGUI[] staffNameTexts;
    public TextMeshProUGUI[] staffBonusTexts;
    public TextMeshProUGUI[] staffCostTexts;

    /// <summary>
    /// NoonaCostumeManager indexes these roots by elf index (selectedElfIndex), and child i of each
    /// root is the model shown for costume item i of that kind.
    /// </summary>
    public GameObject[] hatRoot;
    public GameObject[] wingRoot;
    public GameObject[] staffRoot;

    
    public GameObject mainElfImageOn;
    public GameObject mainElfImageOFF;

    public TextMeshProUGUI purchaseCost;
    
    
}
