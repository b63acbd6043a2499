/*
 * Runs the shop for twelve garden decorations, keeping each one's gem price, green-heart reward,
 * bonus heart value and degree, plus purchase and placement flags. It drives the popups, labels
 * and scene objects held by DecoUIManager. Start sets the count, records the first load in
 * PlayerPrefs, allocates the arrays and fills prices and bonuses. It then rebuilds labels from the
 * flags when Util reports neither a first nor a test load, and swaps in English names. Tapping a
 * decoration calls SetSelectedIndex, which opens a popup; BuyDeco, Place and Keep then change the
 * flags, toggle the decoration object and refresh the counters.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class DecoManager : MonoBehaviour
{
    public int decoNum; //총림블의 갯수. 12개임.
    public string[] decoNames;
    public int[] decoPrices;
    public int[] decoGreenHeartPrices;
    public bool[] isPurchased;
    public bool[] isPlaced;
    public long[] bonusHearts;
    public string[] bonusHeartDegrees;
    public int selectedIndex; //선택한 림블의 index
    public DecoUIManager uiManager;
    public int ownNum;//구매한 림블 몇개인지
    public int batchNum; //배치된 림블 몇개인지
    public int keepNum; //창고에 있는 림블이 몇개인지.
    public bool isPlaceMode; //true면 배치된 림븅 상호작용 가능.

    void Start()
    {
        Debug.Log("DecoManager start");
        // Must be set before Init, which sizes every array from it.
        decoNum = 12;
        CheckDecoFirstLoading();
        Init();

        InitBaseInfo();

        UILoadingFromData();

        CheckNameEng();
    }

    /// <summary>
    /// Overwrites all twelve names in English when CryDataTest reports English; otherwise the
    /// existing names stay.
    /// </summary>
    public void CheckNameEng()
    {
        if (CryDataTest.Instance.wordManager.IsEng)
        {
            decoNames[0] = "Noona House";
            decoNames[1] = "Fairy House";
            decoNames[2] = "Fairy Shelter";
            decoNames[3] = "Fountain";
            decoNames[4] = "Floor Stone";
            decoNames[5] = "Fairy Cafe";
            decoNames[6] = "Pet House";
            decoNames[7] = "Windmill";
            decoNames[8] = "Heart Bush";
            decoNames[9] = "Air Balloon";
            decoNames[10] = "Watermill";
            decoNames[11] = "Heart Balloon";
        }

    }


    private void CheckDecoFirstLoading()
    {
        if (Util.IsFirstDecoLoad() || Util.IsTestLoad())
        {
            PlayerPrefs.SetString("IsFirstDecoLoad", "true");
        }
    }

    private void UILoadingFromData()
    {
        if (!Util.IsFirstDecoLoad() && !Util.IsTestLoad())
        {
            InitUIInfo();
        }
    }

    /// <summary>
    /// Price and bonus arrays are reallocated on every start, but the purchase and placement flags
    /// only on a first or test load; otherwise the existing flag arrays and their values are kept.
    /// </summary>
    private void Init()
    {
        decoPrices = new int[decoNum];
        decoGreenHeartPrices = new int[decoNum];
        if (Util.IsFirstDecoLoad() || Util.IsTestLoad())
        {
            isPurchased = new bool[decoNum];
            isPlaced = new bool[decoNum];
        }

        bonusHearts = new long[decoNum];
        bonusHeartDegrees = new string[decoNum];
    }

    public void InitBaseInfo()
    {
        initDecoPrices();
        initDecoGreenHeartPrices();
        initDecoBonus();
    }

    void initDecoPrices()
    {
        decoPrices[0] = 200;
        decoPrices[1] = 200;
        decoPrices[2] = 200;
        decoPrices[3] = 200;
        decoPrices[4] = 200;
        decoPrices[5] = 200;
        decoPrices[6] = 200;
        decoPrices[7] = 200;
        decoPrices[8] = 200;
        decoPrices[9] = 200;
        decoPrices[10] = 200;
        decoPrices[11] = 200;
    }

    void initDecoGreenHeartPrices()
    {
        decoGreenHeartPrices[0] = 10;
        decoGreenHeartPrices[1] = 10;
        decoGreenHeartPrices[2] = 10;
        decoGreenHeartPrices[3] = 10;
        decoGreenHeartPrices[4] = 10;
        decoGreenHeartPrices[5] = 10;
        decoGreenHeartPrices[6] = 10;
        decoGreenHeartPrices[7] = 10;
        decoGreenHeartPrices[8] = 10;
        decoGreenHeartPrices[9] = 10;
        decoGreenHeartPrices[10] = 10;
        decoGreenHeartPrices[11] = 10;
    }

    /// <summary>
    /// Rebuilds each label from the flags. Placed items show the placed word and their object, and
    /// owned ones show the owned word. The rest show green-heart price, gem price and bonus.
    /// </summary>
    public void InitUIInfo()
    {
        for (int i = 0; i < decoNum; i++)
        {
            if (isPurchased[i] && isPlaced[i])
            {
                //구매되어 있고 배치되어 있으면
                UIUpdate(i, GlobalWord.Instance.word_Placed_complete);
                PlaceDeco(i);
            }
            else if (isPurchased[i] && !isPlaced[i])
            {
                UIUpdate(i, GlobalWord.Instance.word_Owned_ing);
            }
            else
            {
                uiManager.decoGreenHeartTexts[i].text = decoGreenHeartPrices[i].ToString();
                uiManager.decoCostTexts[i].text = decoPrices[i].ToString();
                // The long bonus is cast to int before being formatted together with its degree.
                uiManager.decoBonusHeartTexts[i].text = CryDataTest.Instance.FakeDisplay((int)bonusHearts[i], bonusHeartDegrees[i]);
            }
        }

        UpdateInfoBar();
    }

    /// <summary>
    /// The bonus equals tearPoint × price × 10, e.g. tearPoint 3 and price 200 give 6000.
    /// DecideDegreeForHighNumber may shrink the value. If it did, the degree becomes the letter
    /// after the current tearPointDegree; otherwise it equals tearPointDegree. In both cases the
    /// degree written by that call is replaced.
    /// </summary>
    void SetBonusHeart(ref int price, ref string degree, ref long bonusHeart)
    {
        string lastDegree = CryDataTest.Instance.tearPointDegree;
        long result = CryDataTest.Instance.tearPoint * price * 10;
        long backUpResult = result;
        CryDataTest.Instance.DecideDegreeForHighNumber(ref result, ref degree);
        if (result < backUpResult)
        {
            lastDegree = CryDataTest.Instance.IntToLetters(CryDataTest.Instance.TextToNumber(lastDegree) + 1);
        }
        bonusHeart = result;
        degree = lastDegree;
    }

    public void initDecoBonus()
    {
        for (int i = 0; i < decoNum; i++)
        {
            // Passes array elements by ref, so the computed bonus and degree land directly in
            // bonusHearts and bonusHeartDegrees.
            SetBonusHeart(ref decoPrices[i], ref bonusHeartDegrees[i], ref bonusHearts[i]);
            uiManager.decoGreenHeartTexts[i].text = decoGreenHeartPrices[i].ToString();
        }
    }

    /// <summary>
    /// Requires at least 200 gems and deducts that fixed amount, which matches every price set in
    /// initDecoPrices. A purchase also adds the item's green-heart reward, checks for a garden
    /// level-up, adds its bonus to the tear total and places the item at once.
    /// </summary>
    public void BuyDeco()
    {
        if (CryDataTest.Instance.totalGem < 200)
        {
            return;
        }
        //구입.
        CryDataTest.Instance.totalGem -= 200;
        CryDataTest.Instance.greenHeart += decoGreenHeartPrices[selectedIndex];
        CryDataTest.Instance.gardenManager.CheckGardenLevelUp();
        Util.AddBonusTearToTearSum(bonusHeartDegrees[selectedIndex], bonusHearts[selectedIndex]);
        ownNum++;
        CryDataTest.Instance.DisplayAllInfo();
        //***********텍스트 체인지 이벤트
        UIUpdate(selectedIndex, GlobalWord.Instance.word_Placed_complete);
        //***********텍스트 체인지 이벤트

        isPurchased[selectedIndex] = true;
        PlaceDeco(selectedIndex);
        SetPlaceInfo(true, selectedIndex);
        UpdateInfoBar();
        //임무달성에 필요함
        CheckMissions();
    }

    private void CheckMissions()
    {
        CryDataTest.Instance.CheckTheMissionAndSetMissionIconOn(6);

    }

    /// <summary>
    /// Turns a price button into a status label. It replaces the cost text; hides the bonus text,
    /// the button's second child and the blue heart; resets the sprite; and recenters the text.
    /// </summary>
    void UIUpdate(int index, string text)
    {
        uiManager.decoCostTexts[index].text = text;
        uiManager.decoBonusHeartTexts[index].gameObject.SetActive(false);
        uiManager.decoCostTexts[index].transform.parent.gameObject.GetComponent<Image>().sprite = uiManager.buttonNormal;
        uiManager.decoCostTexts[index].transform.parent.GetChild(1).gameObject.SetActive(false);
        uiManager.decoCostTexts[index].GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);
        uiManager.bonusBlueHearts[index].gameObject.SetActive(false);
    }

    void AskKeep() //창고로 갈지 물어보는 창.
    {
        SetPopup(uiManager.decoKeepPopup, selectedIndex, uiManager.keepIcon);
    }

    /// <summary>
    /// Clears the placed flag and hides the object but leaves the item owned, so the info bar
    /// counts it as stored.
    /// </summary>
    public void Keep()
    {
        isPlaced[selectedIndex] = false;
        uiManager.decoCostTexts[selectedIndex].text = GlobalWord.Instance.word_Owned_ing;
        KeepDeco();
        UpdateInfoBar();
    }



    /// <summary>
    /// Marks the item placed and shows its object; it stays counted as owned.
    /// </summary>
    public void Place()
    {
        isPlaced[selectedIndex] = true;
        uiManager.decoCostTexts[selectedIndex].text = GlobalWord.Instance.word_Placed_complete;
        ShowEffect(selectedIndex);
        PlaceDeco(selectedIndex);
        UpdateInfoBar();
    }

    void ShowEffect(int index)
    {
        uiManager.decoObjects[index].SetActive(true);
    }

    private void SetPlaceInfo(bool onOff, int index)
    {
        isPlaced[index] = onOff;
    }

    /// <summary>
    /// Opens exactly one popup: keep for a placed item, place for a stored one, purchase for one
    /// not yet bought. The early return stops a bought item from also getting the purchase popup.
    /// </summary>
    public void SetSelectedIndex(int index)
    {
        selectedIndex = index;
        if (isPurchased[selectedIndex] && isPlaced[selectedIndex])
        {
            AskKeep();
        }
        else if (isPurchased[selectedIndex] && !isPlaced[selectedIndex])
        {
            AskPlace();
        }

        if (isPurchased[index])
        {
            return;
        }
        SetPopup(uiManager.decoPurchasePopup, index, uiManager.purchaseIcon);
    }



    void AskPlace()
    {
        SetPopup(uiManager.decoPlacePopup, selectedIndex, uiManager.placeIcon);
    }

    void SetPopup(GameObject popup, int index, Image iconImage)
    {
        popup.SetActive(true);
        iconImage.sprite = uiManager.iconImages[index].sprite;
        SetDecoName(popup, index);
    }

    void SetDecoName(GameObject popup, int index)
    {
        if (popup == uiManager.decoPurchasePopup)
        {
            SetpurchaseDecoMessage(index);
        }
        else if (popup == uiManager.decoPlacePopup)
        {
            SetPlaceDecoMessage(index);
        }
        else if (popup == uiManager.decoKeepPopup)
        {
            SetKeepDecoMessage(index);
        }
    }

    /// <summary>
    /// Names are shifted by one: index 3 shows decoNames[2], and index 0 wraps to decoNames[11].
    /// The place and keep messages below use the same mapping.
    /// </summary>
    void SetpurchaseDecoMessage(int index)
    {
        if (index != 0)
        {
            uiManager.decoPurchasePopupMessage.text = decoNames[index - 1];
        }
        else
        {
            uiManager.decoPurchasePopupMessage.text = decoNames[11];
        }
    }

    void SetPlaceDecoMessage(int index)
    {
        if (index != 0)
        {
            uiManager.decoPlacePopupMessage.text = decoNames[index - 1];
        }
        else
        {
            uiManager.decoPlacePopupMessage.text = decoNames[11];
        }
    }

    void SetKeepDecoMessage(int index)
    {
        if (index != 0)
        {
            uiManager.decoKeepPopupMessage.text = decoNames[index - 1];
        }
        else
        {
            uiManager.decoKeepPopupMessage.text = decoNames[11];
        }
    }

    /// <summary>
    /// Counts come from the flag arrays rather than ownNum or the other counter fields. Stored
    /// equals owned minus placed, e.g. 5 owned and 3 placed show 2 stored, and the placed count is
    /// printed against a fixed 12.
    /// </summary>
    public void UpdateInfoBar()
    {
        int ownCount = CountNum(isPurchased);
        int placedCount = CountNum(isPlaced);
        uiManager.ownNumText.text = GlobalWord.Instance.word_Owned + "   " + ownCount;
        uiManager.batchNumText.text = GlobalWord.Instance.word_Placed + "   " + placedCount + " /  12";
        uiManager.keepNumText.text = GlobalWord.Instance.word_Stored + "   " + (ownCount - placedCount);
    }




    int CountNum(bool[] flags)
    {
        int count = 0;
        foreach (var item in flags)
        {
            if (item)
            {
                count++;
            }
        }
        return count;
    }

    void PlaceDeco(int index)
    {
        uiManager.decoObjects[index].SetActive(true);
    }

    void KeepDeco()
    {
        uiManager.decoObjects[selectedIndex].SetActive(false);
    }


    /// <summary>
    /// True only for a bought item while place mode is off.
    /// </summary>
    public bool isKeep(int index)
    {
        return isPurchased[index] && !isPlaceMode ? true : false;
    }
}
