/*
 * Holds UI references for the story list, with one array slot per story entry.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class StoryUIManager : MonoBehaviour {
	public Image[] gageFront;
	public TextMeshProUGUI[] gageValue;
	public Image[] viewButton;
	public TextMeshProUGUI[] viewButtonText;
	public GameObject[] normalButton;
	public GameObject[] sealButton;
	public Sprite bornSprite;
	public Sprite normalSprite;
}
