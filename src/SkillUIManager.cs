using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The skill buttons' UI, one entry per skill slot (slot 5 is the nature touch): cooldown
/// overlays, time texts, ad and refill buttons, seal buttons and descriptions.
/// </summary>
public class SkillUIManager : MonoBehaviour
{
    public Image[] overlays;
    public Text[] timeTexts;
    public GameObject[] adButtons;
    public GameObject[] refillButtons;
    public Text goldenFlowerNumberText;

    public void SetOverlayValue(int index, float value)
    {
        overlays[index].fillAmount = value;
    }

    public void SetAdButtonOnOFF(int index, bool isOn)
    {
        adButtons[index].SetActive(isOn);
    }

    public void SetRefillButtonOnOFF(int index, bool isOn)
    {
        refillButtons[index].SetActive(isOn);
    }

    public void SetTimeText(int index, int seconds)
    {
        timeTexts[index].text = (seconds / 60).ToString("00") + ":" + (seconds % 60).ToString("00");
    }

    public void SetTimeTextBlank(int index)
    {
        timeTexts[index].text = string.Empty;
    }

    public void UpdateGoldenFlowerNumberText(float flowerSum, int flowerNeedNum)
    {
        goldenFlowerNumberText.text = flowerSum + "/" + flowerNeedNum;
    }
}
