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

    public void SetOverlayEmpty()
    {
        overlay.fillAmount = 0f;
    }

    /// <summary>
    /// After a load, a nature touch that still needs an ad shows its overlay full and stays off.
    /// </summary>
    public void PrepareForLoad()
    {
        if (natureTouchStillNeedAds)
        {
            isOff = true;
            overlay.fillAmount = 1f;
        }
    }
}
