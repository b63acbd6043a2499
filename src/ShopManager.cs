/*
 * Writes a given price, after a fixed prefix, into the purchase popup's cost label.
 */
using TMPro;
using UnityEngine;

public class ShopManager : MonoBehaviour {
    public void SetPrice(string price) {
        CryDataTest.Instance.purchasePopup.transform.Find("cost").GetComponent<TextMeshProUGUI>().text = "보석 " + price;
    }
}
