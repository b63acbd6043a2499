/*
 * Drives the story list UI from garden level and growth state. CheckStoryContents first unseals
 * entries, then sets every gauge; grown entries show a full gauge, other entries fill between a
 * minimum and maximum garden level. The StoryUIManager arrays, isSealed and isWatched share one
 * index per story with noonaManager.isGrowth and unsealLevels.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class StoryManager : MonoBehaviour {
	public NoonaManager noonaManager;
	public StoryUIManager uiManager;
	public MemoryManager memoryManager;

	public bool[] isWatched;
	public bool[] isSealed;

	public void CheckStoryContents() {
		CheckUnseal();
		SetGageFronts();
	}

	public void SetGageFronts() {
		for (int i = 0; i < uiManager.gageFront.Length; i++) {
			Image gauge = uiManager.gageFront[i];
			TextMeshProUGUI valueText = uiManager.gageValue[i];
			if (noonaManager.isGrowth[i]) {
				gauge.fillAmount = 1f;
				valueText.text = " ";
			}
			else {
				SetMemoryGauge(gauge, i, valueText);
			}
		}
	}

	/// <summary>
	/// Only indices 1 to 4 have level ranges; any other index leaves its gauge and text unchanged.
	/// </summary>
	void SetMemoryGauge(Image gauge, int index, TextMeshProUGUI valueText) {
		switch (index) {
		case 1:
			SetGagueValue(5, 1, gauge, valueText);
			break;
		case 2:
			SetGagueValue(10, 5, gauge, valueText);
			break;
		case 3:
			SetGagueValue(15, 10, gauge, valueText);
			break;
		case 4:
			SetGagueValue(20, 15, gauge, valueText);
			break;
		}

	}

	/// <summary>
	/// The float cast avoids integer division. For example, level 7 in range 5 to 10 gives (7-5)/5
	/// = 0.4.
	/// </summary>
	void SetGagueValue(int MaxGardenLevel, int MinGardenLevel, Image gauge, TextMeshProUGUI valueText) {
		if (CryDataTest.Instance.gardenLevel >= MaxGardenLevel) {
			gauge.fillAmount = 1;
		}
		else if (CryDataTest.Instance.gardenLevel < MinGardenLevel) {
			gauge.fillAmount = 0;
		}
		else {
			gauge.fillAmount = (float) (CryDataTest.Instance.gardenLevel - MinGardenLevel) / (MaxGardenLevel - MinGardenLevel);
		}
		valueText.text = string.Empty;
	}

	/// <summary>
	/// Returns how many entries are true, or 0 for an empty array.
	/// </summary>
	int GetCountWatched(bool[] chapterWatched) {
		int countWatched = 0;
		for (int i = 0; i < chapterWatched.Length; i++) {
			if (chapterWatched[i]) {
				countWatched++;
			}
		}
		return countWatched;
	}

	private void CheckUnseal() {
		for (int i = 0; i < uiManager.viewButton.Length; i++) {
			// Sealed entries open only once gardenLevel reaches unsealLevels[i]. Unsealed ones are
			// re-applied on every pass, so their sprite and text follow isGrowth.
			if (isSealed[i]) {
				if (needToUnseal(i)) {
					Unseal(i);
				}
			}
			else {
				Unseal(i);
			}
		}
	}

	private void Unseal(int i) {
		isSealed[i] = false;
		uiManager.sealButton[i].SetActive(false);
		uiManager.normalButton[i].SetActive(true);
		// An entry that has not grown gets bornSprite and the Watch word; a grown one gets
		// normalSprite and Replay.
		uiManager.viewButton[i].sprite = (!noonaManager.isGrowth[i] ? uiManager.bornSprite : uiManager.normalSprite);
		uiManager.viewButtonText[i].text = (!noonaManager.isGrowth[i] ? GlobalWord.Instance.word_Watch : GlobalWord.Instance.word_Replay);
	}

	private bool needToUnseal(int i) {
		return (CryDataTest.Instance.gardenLevel >= noonaManager.unsealLevels[i]);
	}

	public void WathTheStorySelected(int index) {
		isWatched[index] = true;
		uiManager.viewButton[index].sprite = uiManager.normalSprite;
		uiManager.viewButtonText[index].text = GlobalWord.Instance.word_Replay;
		ResetTheStoryGague(index);
	}

	private void ResetTheStoryGague(int index) {
		Image gauge = uiManager.gageFront[index];
		TextMeshProUGUI valueText = uiManager.gageValue[index];

		gauge.fillAmount = 1f;
		valueText.text = " ";
	}

}
