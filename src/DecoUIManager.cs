/*
 * Holds the scene references for the decoration shop, so DecoManager can update labels, popups,
 * icons and decoration objects; it has no logic of its own.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class DecoUIManager : MonoBehaviour
{
    public TextMeshProUGUI[] decoGreenHeartTexts;
    /// <summary>
    /// These per-decoration arrays use DecoManager's index, so each needs at least twelve entries.
    /// </summary>
    public TextMeshProUGUI[] decoCostTexts;
    public TextMeshProUGUI[] decoBonusHeartTexts;
    public GameObject[] bonusBlueHearts;
    public GameObject decoPurchasePopup;
    public GameObject decoPlacePopup;
    public GameObject decoKeepPopup;
    public TextMeshProUGUI decoPurchasePopupMessage;
    public TextMeshProUGUI decoPlacePopupMessage;
    public TextMeshProUGUI decoKeepPopupMessage;
    public TextMeshProUGUI ownNumText;
    public TextMeshProUGUI batchNumText;
    public TextMeshProUGUI keepNumText;
    public GameObject[] decoObjects;
    public Canvas canvas;
    public Canvas specialCanvas;
    public GameObject selectParticle;
    public Transform[] transforms;
    public Image[] iconImages;
    public Sprite buttonNormal;
    public Image purchaseIcon;
    public Image placeIcon;
    public Image keepIcon;
}
