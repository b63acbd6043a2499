using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The nature touch: a random nature effect that runs for a while, then needs an ad (a refill)
/// before it can run again.
/// </summary>
public class NatureTouch : MonoBehaviour
{
    public bool isOff;
    public float timeRemaining;
    public bool isAlreadyActivating;
    public bool natureTouchStillNeedAds;
    public Image overlay;

    // The ad's refill (CoolTimeManager.SetNatureTouchOn): the overlay empties and no ad is needed.
    public void SetOverlayEmpty()
    {
        overlay.fillAmount = 0f;
        natureTouchStillNeedAds = false;
    }

    /// <summary>
    /// After a load, a nature touch that still needs an ad shows its overlay full and its ad and
    /// refill buttons, and stays off.
    /// </summary>
    public void PrepareForLoad()
    {
        if (natureTouchStillNeedAds)
        {
            isOff = true;
            overlay.fillAmount = 1f;
            CryDataTest.Instance.skillManager.uiManager.SetAdButtonOnOFF(5, true);
            CryDataTest.Instance.skillManager.uiManager.SetRefillButtonOnOFF(5, true);
        }
    }
}
