/*
 * Only holds references set in the Unity inspector: arrays of TextMeshPro texts, button objects,
 * toggles and object roots, plus one text, a contents root and two popups; it defines no methods.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using LitJson;

public class GardenUIManager : MonoBehaviour {

    public GameObject contentsRoot;
    public TextMeshProUGUI[] names;
    public TextMeshProUGUI[] quantities;
    public TextMeshProUGUI[] greenHearts;
    public GameObject[] sealButtons;
    public GameObject[] levelUpButtons;
    public Toggle[] normalBackgrounds;
    public Toggle[] hilightedBackgrounds;
    public TextMeshProUGUI greenHeartText;
    public GameObject[] objectRoots;
    public GameObject levelUpPopup;
    public GameObject memoryPopup;

}
