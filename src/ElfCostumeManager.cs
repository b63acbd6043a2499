/*
 * Keeps lists of hats, wings and staffs as ElfCostumeItem entries; each entry holds a price, a
 * quantity and two parallel slot arrays that record which slots are worn and by which elf. Start
 * builds the lists with fixed prices on a first or test load. On other loads it walks every elf
 * through CheckCostumes to refresh the shop texts and switch on worn costume objects, and both
 * paths then compute every bonus. A purchase is a Set*PurchasePopupPrice call, which stores
 * selectedType and selectedIndex, followed by BuySelectedItem, which spends gems and adds a slot.
 * The *CostumeOnOff handlers toggle a slot for selectedElfIndex, or for the extra elf chosen in
 * ecmChanager, and then restart the elf's animators, so selectedType must be set before calling
 * the helpers.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ElfCostumeManager : MonoBehaviour
{
    /// <summary>
    /// On a first load Init sizes each list to ten. An item's list index is also its child index
    /// under the matching root in uiManager and its index into the matching text arrays.
    /// </summary>
    public ElfCostumeItem[] hatList;
    public ElfCostumeItem[] wingList;
    public ElfCostumeItem[] staffList;
    public ElfCostumeUIManager uiManager;
    public ECMChanger ecmChanager;
    public ElfMgrManager elfMgrManager;
    /// <summary>
    /// Holds "hat", "wing" or "staff", and most helpers compare against these exact strings to pick
    /// a list; any other value matches no branch.
    /// </summary>
    public string selectedType;
    public int selectedIndex; // 구매창에서 선택되어진 인덱스, 코스튬장착에도 사용됨
    /// <summary>
    /// Slot index last put on by the FindTheFirstAble* method of that kind, set back to 0 when a
    /// slot of that kind is taken off.
    /// </summary>
    public int selectedHatIndex;
    public int selectedWingIndex;
    public int selectedStaffIndex;

    /// <summary>
    /// Main elf whose costumes are checked or toggled, and the owner value written into slots.
    /// ReInit steps it through every elf and leaves it at 0.
    /// </summary>
    public int selectedElfIndex;
    /// <summary>
    /// Raised by one on every purchase that passes the gem check, whatever the kind.
    /// </summary>
    public int ownNum;

    public void Start()
    {
        // Rebuilds the lists when either check is true; otherwise the lists already held by this
        // component are used as they stand.
        if (Util.IsFirstElfCostumeLoad() || Util.IsTestLoad())
        {
            Init();
            InitBaseInfo();
            // Written only after the lists and their shop texts have been built.
            PlayerPrefs.SetString("IsFirstElfCostumeLoad", "true");
        }
        else
        {
            ReInit();
            // 모자, 날개, 스태프의 정보를 가져옴
        }
        // Runs in both branches after the lists exist and rewrites every bonus text, including the
        // wing bonus texts, which MakeWing does not write.
        SetAllBounus();
    }

    public void Init()
    {
        hatList = new ElfCostumeItem[10];
        wingList = new ElfCostumeItem[10];
        staffList = new ElfCostumeItem[10];
    }

    void InitBaseInfo()
    {
        // Each Make call also writes the shop texts for its index, so the uiManager text arrays
        // need at least as many entries as the lists.
        for (int i = 0; i < hatList.Length; i++)
        {
            hatList[i] = MakeHat(i);
        }
        for (int i = 0; i < wingList.Length; i++)
        {
            wingList[i] = MakeWing(i);
        }
        for (int i = 0; i < staffList.Length; i++)
        {
            staffList[i] = MakeStaff(i);
        }
    }

    // 코스튬 UI를 다 숨깁니다.
    public void UIReset()
    {
        // Hides the worn-count text of every item and the parent of every quantity text.
        // OpenSealedUI and OpenSealedUIForRecontented turn the same pair back on.
        foreach (var uiText in uiManager.hatActiveNumTexts)
        {
            uiText.gameObject.SetActive(false);
        }
        foreach (var uiText in uiManager.wingActiveNumTexts)
        {
            uiText.gameObject.SetActive(false);
        }
        foreach (var uiText in uiManager.staffActiveNumTexts)
        {
            uiText.gameObject.SetActive(false);
        }
        foreach (var uiText in uiManager.hatQuantityTexts)
        {
            uiText.gameObject.transform.parent.gameObject.SetActive(false);
        }
        foreach (var uiText in uiManager.wingQuantityTexts)
        {
            uiText.gameObject.transform.parent.gameObject.SetActive(false);
        }
        foreach (var uiText in uiManager.staffQuantityTexts)
        {
            uiText.gameObject.transform.parent.gameObject.SetActive(false);
        }

    }

    // 엘프코스튬장착여부를 체크하고 UI를 업데이트 합니다.
    public void ReInit()
    {
        for (int i = 0; i < elfMgrManager.elfManager.elfs.Length; i++) // 엘프의수만큼 실행합니다
        {
            // CheckCostumes and its helpers read selectedElfIndex, so it is set before each call.
            // The shop texts are rewritten with the same values for every elf, while the worn
            // objects differ by elf.
            selectedElfIndex = i;
            CheckCostumes();
        }
        // 다시 돌아옵니다
        selectedElfIndex = 0;
    }

    // 코스튬 장착여부를 체크함
    public void CheckCostumes()
    {
        selectedType = "hat"; // 타입을 모자로함
        // For each owned hat the locked panel is opened and the count shown. The hat object under
        // this elf's hatRoot is switched on only when one of its slots is worn by this elf.
        // IsNeedToOnIndex is reached only for owned items and reads their slot arrays.
        for (int i = 0; i < hatList.Length; i++)
        {
            uiManager.hatQuantityTexts[i].text = hatList[i].currentQuantity.ToString();
            uiManager.hatCostTexts[i].text = hatList[i].price.ToString();
            CheckNeedOpenUIForRecontent(i, "hat");
            if (hatList[i].currentQuantity >= 1)
            {
                UpdateToUI(i);
                if (IsNeedToOnIndex(i, hatList))
                {
                    CostumeObjectOn(i, hatList[i], uiManager.hatRoot[selectedElfIndex]);
                }
            }
        }
        selectedType = "wing"; // 타입을 날개로함
        for (int i = 0; i < wingList.Length; i++)
        {
            uiManager.wingQuantityTexts[i].text = wingList[i].currentQuantity.ToString();
            uiManager.wingCostTexts[i].text = wingList[i].price.ToString();
            CheckNeedOpenUIForRecontent(i, "wing");
            if (wingList[i].currentQuantity >= 1)
            {
                UpdateToUI(i);
                if (IsNeedToOnIndex(i, wingList))
                {
                    CostumeObjectOn(i, wingList[i], uiManager.wingRoot[selectedElfIndex]);
                }
            }
        }
        selectedType = "staff"; // 타입을 스태프로함
        for (int i = 0; i < staffList.Length; i++)
        {
            uiManager.staffQuantityTexts[i].text = staffList[i].currentQuantity.ToString();
            uiManager.staffCostTexts[i].text = staffList[i].price.ToString();
            CheckNeedOpenUIForRecontent(i, "staff");
            if (staffList[i].currentQuantity >= 1)
            {
                UpdateToUI(i);
                if (IsNeedToOnIndex(i, staffList))
                {
                    CostumeObjectOn(i, staffList[i], uiManager.staffRoot[selectedElfIndex]);
                }
            }
        }
    }

    // 해당 인덱스를 온으로 만듭니다.
    void CostumeObjectOn(int i, ElfCostumeItem item, GameObject rootObject)
    {
        Debug.Log("CostumeObjectOn 입니다!! i = " + i + ", type" + item.type);
        // The main-elf costume child is only turned on when the elf (selectedElfIndex) has no extra
        // copies. The base wand or wing is hidden either way.
        if (!elfMgrManager.IsNeedToStartAddtionalElf(selectedElfIndex)) // 아무것도 없을때
        {
            // Child i of the root is the object for item i, so the root's children must stay in
            // list order.
            rootObject.transform.GetChild(i).gameObject.SetActive(true);
        }
        // Hats have no base object. For wings and staffs the base piece is found by name, so the
        // child must be named exactly BaseWand or BaseWing.
        if (item.type == "staff")
        {
            rootObject.transform.Find("BaseWand").gameObject.SetActive(false);
        }
        else if (item.type == "wing")
        {
            rootObject.transform.Find("BaseWing").gameObject.SetActive(false);
        }
    }
    // 선택된 인덱스가 켜져있는지 체크해서 켜준다
    bool IsNeedToOnIndex(int i, ElfCostumeItem[] itemList)
    {
        // Every slot is scanned without stopping, so all matching extra-elf slots are switched on
        // as a side effect. The result is true if any slot is worn by selectedElfIndex itself.
        bool result = false;
        ElfCostumeItem item = itemList[i];
        for (int j = 0; j < item.costumeOnOFFBox.Length; j++)
        {
            // The owner array grows together with the on flags in IncreaseONOFFArray, so index j
            // is valid in both.
            int elfIndexUsingCoustume = item.elfIndexUsingCostume[j];
            if (item.costumeOnOFFBox[j] && elfIndexUsingCoustume == selectedElfIndex)
            {
                result = true;
            }
            if (item.costumeOnOFFBox[j])
            {
                // Codes of 100 or more, or -100 or less, mark costumes worn by extra elves rather
                // than a main elf index. Positive codes are only applied while their own elf
                // (code / 100) is being checked, negative codes only while elf 0 is.
                if (elfIndexUsingCoustume >= 100 || elfIndexUsingCoustume <= -100)
                {
                    // Integer division decides the owner: code 302 is applied while elf 3 is
                    // checked, because 302 / 100 is 3.
                    if (elfIndexUsingCoustume >= 100 && elfIndexUsingCoustume / 100 == selectedElfIndex)
                    {
                        CostumeObjectOnAddtionalElfPlus(elfIndexUsingCoustume, item, i);
                    }
                    else if (elfIndexUsingCoustume <= -100 && selectedElfIndex == 0)
                    {
                        CostumeObjectOnAddtionalElfMinus(elfIndexUsingCoustume, item, i);
                    }
                }
            }
        }
        return result;
    }
    // 추가의 플러스 엘프 선택시
    void CostumeObjectOnAddtionalElfPlus(int elfIndexUsingCoustume, ElfCostumeItem item, int itemIndex)
    {
        // The logged offset uses selectedElfIndex and the lookup below elfIndexUsingCoustume / 100;
        // IsNeedToOnIndex calls this only when the two are equal.
        Debug.Log("selectedElfIndex = " + selectedElfIndex + "," + itemIndex +
            item.type + "차일드인덱스 체크#1 elfIndexUsingCoustume = " + elfIndexUsingCoustume + ", " +
            (elfIndexUsingCoustume - (101 + 100 * (selectedElfIndex - 1))));
        // The second child index subtracts 101 plus 100 for each hundred above the first. Example:
        // code 203 gives 203 - (101 + 100 * 1) = 2, and code 201 gives child 0. The capitalized
        // type finds the Hat, Wing or Staff child, and itemIndex picks the item inside it.
        elfMgrManager.uiManager.elfAdditionalRoot.transform.GetChild(selectedElfIndex)
            .GetChild(elfIndexUsingCoustume - (101 + 100 * (elfIndexUsingCoustume / 100 - 1)))
            .Find(UppercaseFirst(item.type))
            .GetChild(itemIndex).gameObject.SetActive(true);
    }
    // 추가의 마이너스 엘프 선택시
    void CostumeObjectOnAddtionalElfMinus(int elfIndexUsingCoustume, ElfCostumeItem item, int itemIndex)
    {
        Debug.Log(itemIndex + item.type + "차일드인덱스 체크#2 elfIndexUsingCoustume = " + elfIndexUsingCoustume + ", " +
            (elfIndexUsingCoustume - (101 + 100 * (selectedElfIndex - 1))));
        // Called only while selectedElfIndex is 0, so additional root child 0 is used. Then -1 *
        // (code + 101) maps -101 to child 0 and -103 to child 2.
        elfMgrManager.uiManager.elfAdditionalRoot.transform.GetChild(selectedElfIndex)
            .GetChild(-1 * (elfIndexUsingCoustume + 101))
            .Find(UppercaseFirst(item.type))
            .GetChild(itemIndex).gameObject.SetActive(true);
    }

    // 모자를 만든다
    public ElfCostumeItem MakeHat(int index)
    {
        ElfCostumeItem result = new ElfCostumeItem();
        // Prices grow by 20 per index: hat index 0 costs 20 and index 9 costs 200.
        result.price = (index + 1) * 20;
        result.type = "hat";
        uiManager.hatQuantityTexts[index].text = result.currentQuantity.ToString();
        uiManager.hatCostTexts[index].text = result.price.ToString();
        // Shows the bonus the new item holds at creation; SetAllBounus later in Start replaces it
        // with a computed one.
        uiManager.hatBonusTexts[index].text = "+" + CryDataTest.Instance.FakeDisplay((int)result.bonusHeart, result.bonusHeartDegree);
        return result;
    }

    // 날개를 만든다
    public ElfCostumeItem MakeWing(int index)
    {
        ElfCostumeItem result = new ElfCostumeItem();
        // Costs 20 more than the hat at the same index: index 0 costs 40, index 9 costs 220.
        result.price = (index + 1) * 20 + 20;
        result.type = "wing";
        uiManager.wingQuantityTexts[index].text = result.currentQuantity.ToString();
        uiManager.wingCostTexts[index].text = result.price.ToString();
        return result;
    }

    // 지팡이를 만든다
    public ElfCostumeItem MakeStaff(int index)
    {
        ElfCostumeItem result = new ElfCostumeItem();
        // Costs 40 more than the hat at the same index: index 0 costs 60, index 9 costs 240.
        result.price = (index + 1) * 20 + 40;
        result.type = "staff";
        uiManager.staffQuantityTexts[index].text = result.currentQuantity.ToString();
        uiManager.staffCostTexts[index].text = result.price.ToString();
        uiManager.staffBonusTexts[index].text = "+" + CryDataTest.Instance.FakeDisplay((int)result.bonusHeart, result.bonusHeartDegree);
        return result;
    }


    // 각각의 코스튬 보너스에 따른 value와 degree를 지정합니다. 
    private void SetBonusHeart(ElfCostumeItem item)
    {
        // The bonus is the current tear point times the price times a long literal 50. Example:
        // tearPoint 3 and price 20 give 3 * 20 * 50 = 3000.
        string degree = CryDataTest.Instance.tearPointDegree;
        long value = CryDataTest.Instance.tearPoint * item.price * 50L;
        long tempBonusHeart = value;
        CryDataTest.Instance.DecideDegreeForHighNumber(ref value, ref item.bonusHeartDegree);
        // If DecideDegreeForHighNumber lowered value, the degree becomes the next one after
        // tearPointDegree, counted with TextToNumber and turned back into letters with
        // IntToLetters. Otherwise tearPointDegree is kept.
        if (value < tempBonusHeart)
        {
            degree = CryDataTest.Instance.IntToLetters(CryDataTest.Instance.TextToNumber(degree) + 1);
        }
        item.bonusHeart = value;
        // Replaces the degree the call wrote through its ref argument.
        item.bonusHeartDegree = degree;
    }

    // 구매팝업에서 수량촤을 저장하고 팝입니다.
    private void SetPurchaseInfo(int index, string type)
    {
        // BuySelectedItem acts on these two fields, so a popup setter must run before the buy
        // button.
        selectedType = type;
        selectedIndex = index;
    }
    public void SetHatPurchasePopupPrice(int index)
    {
        SetPurchaseInfo(index, "hat");
        Debug.Log("hat으로 셋팅됨");
        // Only the price is shown here; gems are checked in BuySelectedItem.
        uiManager.purchaseCost.GetComponent<TextMeshProUGUI>().text = hatList[index].price.ToString();
    }
    public void SetWingPurchasePopupPrice(int index)
    {
        SetPurchaseInfo(index, "wing");
        Debug.Log("wing으로 셋팅됨");
        uiManager.purchaseCost.GetComponent<TextMeshProUGUI>().text = wingList[index].price.ToString();
    }
    public void SetStaffPurchasePopupPrice(int index)
    {
        SetPurchaseInfo(index, "staff");
        Debug.Log("staff으로 셋팅됨");
        uiManager.purchaseCost.GetComponent<TextMeshProUGUI>().text = staffList[index].price.ToString();
    }

    // 구매팝업에서 구매했을떄 일어납니다
    public void BuySelectedItem()
    {
        // Gems are spent, the quantity raised and a slot added before UpdateToUI and
        // CheckNeedOpenUI, because the shown count and the unlock read the new quantity and slot
        // arrays. Example: with 50 gems, buying wing index 0 at 40 leaves 10 gems, one more wing
        // and one new free slot.
        if (IsTooExpensive(selectedIndex)) { return; }
        MinusCost(selectedIndex);
        PlusQuantity(selectedIndex);
        IncreaseOnOffSpace(selectedIndex);
        UpdateToUI(selectedIndex);
        CheckNeedOpenUI(selectedIndex);
        // Adds the bonus stored by SetAllBounus; the bonus is not recomputed at purchase time.
        PlusBonusToTotal(selectedIndex);
        IncreaseOwnNum();
        CryDataTest.Instance.DisplayAllInfo();
        CheckMission();
    }
    bool IsTooExpensive(int selectedIndex)
    {
        // An unknown selectedType leaves this false, so BuySelectedItem goes on. MinusCost,
        // PlusQuantity and the other type checks then match nothing, while ownNum is still raised.
        bool isTooExpensive = false;
        if (selectedType == "hat")
        {
            // Equal gems and price count as affordable: 40 gems buy a 40-gem item and leave 0.
            isTooExpensive = (CryDataTest.Instance.totalGem < hatList[selectedIndex].price);
        }
        else if (selectedType == "wing")
        {
            isTooExpensive = (CryDataTest.Instance.totalGem < wingList[selectedIndex].price);
        }
        else if (selectedType == "staff")
        {
            isTooExpensive = (CryDataTest.Instance.totalGem < staffList[selectedIndex].price);
        }
        return isTooExpensive;
    }

    void CheckMission()
    {
        CryDataTest.Instance.CheckTheMissionAndSetMissionIconOn(8);
    }
    // 성장의 증거를 1 추가한다
    void IncreaseOwnNum()
    {
        ownNum++;
    }

    // 구매한 아이템의 (current)눈물양을 
    // 웨이더게이지 증가시에 들어가는 기반저장둥의 방식으로 증가시킵니다
    void PlusBonusToTotal(int index)
    {
        // Separate ifs, but selectedType holds one value, so at most one branch runs.
        if (selectedType == "hat")
        {
            ElfCostumeItem item = hatList[index];
            Util.AddBonusTearToTearSum(item.bonusHeartDegree, item.bonusHeart);
        }
        if (selectedType == "wing")
        {
            ElfCostumeItem item = wingList[index];
            Util.AddBonusTearToTearSum(item.bonusHeartDegree, item.bonusHeart);
        }
        if (selectedType == "staff")
        {
            ElfCostumeItem item = staffList[index];
            Util.AddBonusTearToTearSum(item.bonusHeartDegree, item.bonusHeart);
        }
    }

    // 구매한 아이템의 on off 배열에 공간을 늘립니다
    void IncreaseOnOffSpace(int index)
    {
        if (selectedType == "hat")
        {
            ElfCostumeItem item = hatList[index];
            IncreaseONOFFArray(item);
        }
        if (selectedType == "wing")
        {
            ElfCostumeItem item = wingList[index];
            IncreaseONOFFArray(item);
        }
        if (selectedType == "staff")
        {
            ElfCostumeItem item = staffList[index];
            IncreaseONOFFArray(item);
        }
    }
    // 코스튬 온오프박스의 배열을 하나 늘립니다
    void IncreaseONOFFArray(ElfCostumeItem item)
    {
        // Both arrays are created or grown together, so slot j has an on flag and an owner at the
        // same index. A new slot starts off, with owner 0, as the array defaults give. The first
        // purchase creates one slot and each later one appends a slot.
        if (item.costumeOnOFFBox == null)
        {
            item.costumeOnOFFBox = new bool[1];
            item.elfIndexUsingCostume = new int[1];
        }
        else
        {
            Array.Resize(ref item.costumeOnOFFBox, item.costumeOnOFFBox.Length + 1);
            Array.Resize(ref item.elfIndexUsingCostume, item.elfIndexUsingCostume.Length + 1);
        }
    }

    // uiText의 수량을 업데이트함
    public void UpdateToUI(int index)
    {
        // Writes the quantity and a text joining Util.CountOnItem and Util.CountOFFItem with a
        // slash, for the index in the list named by selectedType, then makes that text visible.
        // CheckCostumes sets selectedType before each of its loops for this reason.
        if (selectedType == "hat")
        {
            uiManager.hatQuantityTexts[index].text = hatList[index].currentQuantity.ToString();
            uiManager.hatActiveNumTexts[index].text =
                Util.CountOnItem(hatList[index].costumeOnOFFBox) + "/" +
                Util.CountOFFItem(hatList[index].costumeOnOFFBox);
            uiManager.hatActiveNumTexts[index].gameObject.SetActive(true);
        }
        if (selectedType == "wing")
        {
            uiManager.wingQuantityTexts[index].text = wingList[index].currentQuantity.ToString();
            uiManager.wingActiveNumTexts[index].text =
                Util.CountOnItem(wingList[index].costumeOnOFFBox) + "/" +
                Util.CountOFFItem(wingList[index].costumeOnOFFBox);
            uiManager.wingActiveNumTexts[index].gameObject.SetActive(true);
        }
        if (selectedType == "staff")
        {
            uiManager.staffQuantityTexts[index].text = staffList[index].currentQuantity.ToString();
            uiManager.staffActiveNumTexts[index].text =
                Util.CountOnItem(staffList[index].costumeOnOFFBox) + "/" +
                Util.CountOFFItem(staffList[index].costumeOnOFFBox);
            uiManager.staffActiveNumTexts[index].gameObject.SetActive(true);
        }
    }

    // 구매시 봉인해제가 필요하다면 SetActive를 수행합니다
    void CheckNeedOpenUI(int index)
    {
        // Opens the panel only for an owned item. BuySelectedItem calls this after PlusQuantity,
        // so the new purchase is already counted.
        if (selectedType == "hat")
        {
            ElfCostumeItem item = hatList[index];
            if (item.currentQuantity >= 1)
            {
                OpenSealedUI(index);
            }
        }
        if (selectedType == "wing")
        {
            ElfCostumeItem item = wingList[index];
            if (item.currentQuantity >= 1)
            {
                OpenSealedUI(index);
            }
        }
        if (selectedType == "staff")
        {
            ElfCostumeItem item = staffList[index];
            if (item.currentQuantity >= 1)
            {
                OpenSealedUI(index);
            }
        }
    }
    // 리셋용 buy하지 않았지만 겟된 아이템을 열어줄때 사용함
    void CheckNeedOpenUIForRecontent(int index, string selectedType)
    {
        // The selectedType parameter hides the field of the same name, so this works from the
        // argument and leaves the field as it is. CheckCostumes passes the kind of its current
        // loop.
        if (selectedType == "hat")
        {
            ElfCostumeItem item = hatList[index];
            if (item.currentQuantity >= 1)
            {
                OpenSealedUIForRecontented(index, "hat");
            }
        }
        if (selectedType == "wing")
        {
            ElfCostumeItem item = wingList[index];
            if (item.currentQuantity >= 1)
            {
                OpenSealedUIForRecontented(index, "wing");
            }
        }
        if (selectedType == "staff")
        {
            ElfCostumeItem item = staffList[index];
            if (item.currentQuantity >= 1)
            {
                OpenSealedUIForRecontented(index, "staff");
            }
        }
    }

    // 실제 오픈하는부분
    void OpenSealedUI(int index)
    {
        // The quantity text's parent is the item's locked panel, which UIReset hides. The worn
        // count is shown with it.
        if (selectedType == "hat")
        {
            uiManager.hatQuantityTexts[index].gameObject.transform.parent.gameObject.SetActive(true);
            uiManager.hatActiveNumTexts[index].gameObject.SetActive(true);
        }
        if (selectedType == "wing")
        {
            uiManager.wingQuantityTexts[index].gameObject.transform.parent.gameObject.SetActive(true);
            uiManager.wingActiveNumTexts[index].gameObject.SetActive(true);
        }
        if (selectedType == "staff")
        {
            uiManager.staffQuantityTexts[index].gameObject.transform.parent.gameObject.SetActive(true);
            uiManager.staffActiveNumTexts[index].gameObject.SetActive(true);
        }
    }
    // 리셋시에 실행될 아이템봉인해제 코드
    void OpenSealedUIForRecontented(int index, string selectedType)
    {
        // Does the same work as OpenSealedUI but is keyed on the parameter, which hides the
        // selectedType field.
        if (selectedType == "hat")
        {
            uiManager.hatQuantityTexts[index].gameObject.transform.parent.gameObject.SetActive(true);
            uiManager.hatActiveNumTexts[index].gameObject.SetActive(true);
        }
        if (selectedType == "wing")
        {
            uiManager.wingQuantityTexts[index].gameObject.transform.parent.gameObject.SetActive(true);
            uiManager.wingActiveNumTexts[index].gameObject.SetActive(true);
        }
        if (selectedType == "staff")
        {
            uiManager.staffQuantityTexts[index].gameObject.transform.parent.gameObject.SetActive(true);
            uiManager.staffActiveNumTexts[index].gameObject.SetActive(true);
        }
    }

    // 코스튬 수량을 1개 추가시킨다 
    void PlusQuantity(int index)
    {
        // One purchase adds exactly one to the item of the selected kind.
        if (selectedType == "hat")
        {
            ElfCostumeItem item = hatList[index];
            item.currentQuantity++;
        }
        if (selectedType == "wing")
        {
            ElfCostumeItem item = wingList[index];
            item.currentQuantity++;
        }
        if (selectedType == "staff")
        {
            ElfCostumeItem item = staffList[index];
            item.currentQuantity++;
        }
    }

    // 가격을 뺀다
    void MinusCost(int index)
    {
        Debug.Log("selectedType = " + selectedType);
        // IsTooExpensive has already passed for the same type and index, so totalGem does not drop
        // below zero for non-negative prices.
        if (selectedType == "hat")
        {
            CryDataTest.Instance.totalGem -= hatList[index].price;
        }
        else if (selectedType == "wing")
        {
            CryDataTest.Instance.totalGem -= wingList[index].price;
        }
        else if (selectedType == "staff")
        {
            CryDataTest.Instance.totalGem -= staffList[index].price;
        }
    }

    // 리셋후 코스튬의 눈물보너스를 업데이트 해줍니다
    public void SetAllBounus()
    {
        // Every item of all three kinds gets its bonus from the current tear point and its own
        // price, so calling this again after the tear point changes refreshes all bonus texts. The
        // bonus is cast to int for display.
        for (int index = 0; index < hatList.Length; index++)
        {
            ElfCostumeItem item = hatList[index];
            SetBonusHeart(item);
            uiManager.hatBonusTexts[index].text = "+" + CryDataTest.Instance.FakeDisplay((int)item.bonusHeart, item.bonusHeartDegree);
        }
        for (int index = 0; index < wingList.Length; index++)
        {
            ElfCostumeItem item = wingList[index];
            SetBonusHeart(item);
            uiManager.wingBonusTexts[index].text = "+" + CryDataTest.Instance.FakeDisplay((int)item.bonusHeart, item.bonusHeartDegree);
        }
        for (int index = 0; index < staffList.Length; index++)
        {
            ElfCostumeItem item = staffList[index];
            SetBonusHeart(item);
            uiManager.staffBonusTexts[index].text = "+" + CryDataTest.Instance.FakeDisplay((int)item.bonusHeart, item.bonusHeartDegree);
        }
    }

    public void HatCostumeOnOff(int index)
    {
        // Nothing happens while the elf chosen in ecmChanager is switched off. The guard reads
        // ecmChanager.currentIndex, while the toggle records selectedElfIndex as owner.
        if (!elfMgrManager.elfManager.elfs[ecmChanager.currentIndex].elfIsOn) { return; }
        selectedType = "hat";
        selectedIndex = index;
        // An item never bought has no slot arrays, so selecting it does nothing.
        if (hatList[index].costumeOnOFFBox == null) { return; }
        FindTheFirstAbleHat();
        UpdateToUI(index);
        // Runs last, so the animators restart after the costume objects have been switched.
        Rebind();
    }
    void Rebind()
    {
        Debug.Log("Rebind 확인좀해봅시다?");
        // Extra elves are skipped; only the main elf under elfRoot is restarted.
        if (IsExtraElfSelected()) { return; }
        // Children 0 to 2 of the elf are rebound and put in the Body state, so each needs an
        // Animator. Children 3 to 5 are searched by FindAnimatorAndRebind for their first active
        // child.
        elfMgrManager.elfManager.uiManager.elfRoot.transform.GetChild(selectedElfIndex)
            .GetChild(0).gameObject.GetComponent<Animator>().Rebind();
        elfMgrManager.elfManager.uiManager.elfRoot.transform.GetChild(selectedElfIndex)
            .GetChild(1).gameObject.GetComponent<Animator>().Rebind();
        elfMgrManager.elfManager.uiManager.elfRoot.transform.GetChild(selectedElfIndex)
            .GetChild(2).gameObject.GetComponent<Animator>().Rebind();
        elfMgrManager.elfManager.uiManager.elfRoot.transform.GetChild(selectedElfIndex)
            .GetChild(0).gameObject.GetComponent<Animator>().Play("Body");
        elfMgrManager.elfManager.uiManager.elfRoot.transform.GetChild(selectedElfIndex)
            .GetChild(1).gameObject.GetComponent<Animator>().Play("Body");
        elfMgrManager.elfManager.uiManager.elfRoot.transform.GetChild(selectedElfIndex)
            .GetChild(2).gameObject.GetComponent<Animator>().Play("Body");
        FindAnimatorAndRebind(elfMgrManager.elfManager.uiManager.elfRoot.transform.GetChild(selectedElfIndex).GetChild(3));
        FindAnimatorAndRebind(elfMgrManager.elfManager.uiManager.elfRoot.transform.GetChild(selectedElfIndex).GetChild(4));
        FindAnimatorAndRebind(elfMgrManager.elfManager.uiManager.elfRoot.transform.GetChild(selectedElfIndex).GetChild(5));
    }
    void FindAnimatorAndRebindFalse(Transform parentTransform)
    {
        // Switches off only the first active child. Later active children stay on, and nothing
        // happens if none is active.
        Transform activeTransform = null;
        foreach (Transform child in parentTransform)
        {
            if (child.gameObject.active)
            {
                activeTransform = child;
                break;
            }
        }
        if (activeTransform != null)
        {
            activeTransform.gameObject.SetActive(false);
        }
    }
    void FindAnimatorAndRebindTrue(Transform parentTransform)
    {
        Transform activeTransform = null;
        foreach (Transform child in parentTransform)
        {
            if (child.gameObject.active)
            {
                activeTransform = child;
                break;
            }
        }
        if (activeTransform != null)
        {
            activeTransform.gameObject.SetActive(true);
        }
    }
    void FindAnimatorAndRebind(Transform parentTransform)
    {
        // Only the first active child is handled. It must carry an Animator, which plays Body and
        // is then rebound; with no active child nothing happens.
        Transform activeTransform = null;
        foreach (Transform child in parentTransform)
        {
            if (child.gameObject.active)
            {
                activeTransform = child;
                break;
            }
        }
        if (activeTransform != null)
        {
            activeTransform.gameObject.GetComponent<Animator>().Play("Body");
            activeTransform.gameObject.GetComponent<Animator>().Rebind();
        }
    }

    public void WingCostumeOnOff(int index)
    {
        // Follows the same flow as HatCostumeOnOff; FindTheFirstAbleWing also swaps BaseWing.
        if (!elfMgrManager.elfManager.elfs[ecmChanager.currentIndex].elfIsOn) { return; }
        selectedType = "wing";
        selectedIndex = index;
        if (wingList[index].costumeOnOFFBox == null) { return; }
        FindTheFirstAbleWing();
        UpdateToUI(index);
        Rebind();
    }

    public void StaffCostumeOnOff(int index)
    {
        if (!elfMgrManager.elfManager.elfs[ecmChanager.currentIndex].elfIsOn) { return; }
        selectedType = "staff";
        selectedIndex = index;
        if (staffList[index].costumeOnOFFBox == null) { return; }
        FindTheFirstAbleStaff();
        UpdateToUI(index);
        Rebind();
    }

    // 착용중인 모자가 없어지거나, 착용중인 모자가 몇개거나, 착용한 모자가 없으면 처음 beOff인것을 On시킨다
    void FindTheFirstAbleHat()
    {
        // Slots are read in order and the first match wins. If every slot is worn by other elves,
        // the loop ends with no change. Example: with slots [off, on by elf 0] and
        // selectedElfIndex 0, slot 0 is reached first, so TakeOffOtherItem turns slot 1 off and
        // slot 0 is put on, and the hat stays worn.
        ElfCostumeItem item = hatList[selectedIndex];
        for (int i = 0; i < item.costumeOnOFFBox.Length; i++)
        {
            // A slot this elf wears is taken off. Otherwise the first free slot is put on.
            if (item.costumeOnOFFBox[i] && item.elfIndexUsingCostume[i] == selectedElfIndex)
            {
                item.costumeOnOFFBox[i] = false;
                selectedHatIndex = 0;
                // A taken-off slot's owner goes back to 0, the same value a newly added slot has.
                item.elfIndexUsingCostume[i] = 0;
                Debug.Log(i + "번째 모자를 해제했습니다");
                if (!IsExtraElfSelected())
                {
                    uiManager.hatRoot[selectedElfIndex].transform.GetChild(selectedIndex).gameObject.SetActive(false);
                }
                else
                {
                    SetExtraElfCostumeItem(item, selectedIndex, false);
                }
                break;
            }
            else if (!item.costumeOnOFFBox[i])
            {
                // Clears every hat this elf wears, including slots of this same hat, before the
                // free slot is claimed.
                TakeOffOtherItem();
                item.costumeOnOFFBox[i] = true;
                selectedHatIndex = i;
                // For an extra elf the owner is still recorded as selectedElfIndex, while the
                // object switched is picked by ecmChanager.currentIndex and currentExtraIndex.
                item.elfIndexUsingCostume[i] = selectedElfIndex;
                Debug.Log(i + "번째 모자를 착용하였습니다");
                if (!IsExtraElfSelected())
                {
                    uiManager.hatRoot[selectedElfIndex].transform.GetChild(selectedIndex).gameObject.SetActive(true);
                }
                else
                {
                    SetExtraElfCostumeItem(item, selectedIndex, true);
                }
                break;
            }
        }
    }

    void SetExtraElfCostumeItem(ElfCostumeItem item, int itemIndex, bool OnOFF)
    {
        // The path runs from the additional root to child ecmChanager.currentIndex, then child
        // currentExtraIndex - 1, then the capitalized type, then the item. currentExtraIndex 1
        // reaches child 0, and 0 means the main elf, for which IsExtraElfSelected is false.
        elfMgrManager.uiManager.elfAdditionalRoot.transform.GetChild(ecmChanager.currentIndex)
            .GetChild(ecmChanager.currentExtraIndex - 1)
            .Find(UppercaseFirst(item.type))
            .GetChild(itemIndex).gameObject.SetActive(OnOFF);
        Debug.Log("SetExtraElfCostumeItem()");
    }

    void FindTheFirstAbleWing()
    {
        // Follows the same slot rules as FindTheFirstAbleHat. For the main elf, BaseWing is shown
        // when the wing comes off and hidden when one goes on.
        ElfCostumeItem item = wingList[selectedIndex];
        for (int i = 0; i < item.costumeOnOFFBox.Length; i++)
        {
            if (item.costumeOnOFFBox[i] && item.elfIndexUsingCostume[i] == selectedElfIndex)
            {
                item.costumeOnOFFBox[i] = false;
                selectedWingIndex = 0;
                item.elfIndexUsingCostume[i] = 0;
                Debug.Log(i + "번째 날개를 해제했습니다");
                if (!IsExtraElfSelected())
                {
                    uiManager.wingRoot[selectedElfIndex].transform.GetChild(selectedIndex).gameObject.SetActive(false);
                    uiManager.wingRoot[selectedElfIndex].transform
                        .Find("BaseWing").gameObject.SetActive(true);
                }
                else
                {
                    SetExtraElfCostumeItem(item, selectedIndex, false);
                }
                break;
            }
            else if (!item.costumeOnOFFBox[i])
            {
                TakeOffOtherItem();
                item.costumeOnOFFBox[i] = true;
                selectedWingIndex = i;
                item.elfIndexUsingCostume[i] = selectedElfIndex;
                Debug.Log(i + "번째 날개를 착용하였습니다");
                if (!IsExtraElfSelected())
                {
                    uiManager.wingRoot[selectedElfIndex].transform.GetChild(selectedIndex).gameObject.SetActive(true);
                    uiManager.wingRoot[selectedElfIndex].transform
                        .Find("BaseWing").gameObject.SetActive(false);
                }
                else
                {
                    SetExtraElfCostumeItem(item, selectedIndex, true);
                }
                break;
            }
        }
    }

    void FindTheFirstAbleStaff()
    {
        // Follows the same slot rules as FindTheFirstAbleHat. For the main elf, BaseWand is shown
        // when the staff comes off and hidden when one goes on.
        ElfCostumeItem item = staffList[selectedIndex];
        for (int i = 0; i < item.costumeOnOFFBox.Length; i++)
        {
            if (item.costumeOnOFFBox[i] && item.elfIndexUsingCostume[i] == selectedElfIndex)
            {
                item.costumeOnOFFBox[i] = false;
                selectedStaffIndex = 0;
                item.elfIndexUsingCostume[i] = 0;
                Debug.Log(i + "번째 지팡이를 해제했습니다");
                if (!IsExtraElfSelected())
                {
                    uiManager.staffRoot[selectedElfIndex].transform.GetChild(selectedIndex).gameObject.SetActive(false);
                    uiManager.staffRoot[selectedElfIndex].transform
                        .Find("BaseWand").gameObject.SetActive(true);
                }
                else
                {
                    SetExtraElfCostumeItem(item, selectedIndex, false);
                }
                break;
            }
            else if (!item.costumeOnOFFBox[i])
            {
                TakeOffOtherItem();
                item.costumeOnOFFBox[i] = true;
                selectedStaffIndex = i;
                item.elfIndexUsingCostume[i] = selectedElfIndex;
                Debug.Log(i + "번째 지팡이를 착용하였습니다");
                if (!IsExtraElfSelected())
                {
                    uiManager.staffRoot[selectedElfIndex].transform.GetChild(selectedIndex).gameObject.SetActive(true);
                    uiManager.staffRoot[selectedElfIndex].transform
                        .Find("BaseWand").gameObject.SetActive(false);
                }
                else
                {
                    SetExtraElfCostumeItem(item, selectedIndex, true);
                }
                break;
            }
        }
    }

    void TakeOffOtherItem()
    {
        // costumeRoot stays null for an extra elf. The loop then uses SetExtraElfCostumeItem
        // instead, so the null root is not read.
        GameObject costumeRoot = null;
        ElfCostumeItem[] costumeList = null;
        if (selectedType == "hat")
        {
            costumeList = hatList;
            if (!IsExtraElfSelected())
            {
                costumeRoot = uiManager.hatRoot[selectedElfIndex];
            }
        }
        else if (selectedType == "wing")
        {
            costumeList = wingList;
            if (!IsExtraElfSelected())
            {
                costumeRoot = uiManager.wingRoot[selectedElfIndex];
            }
        }
        else if (selectedType == "staff")
        {
            costumeList = staffList;
            if (!IsExtraElfSelected())
            {
                costumeRoot = uiManager.staffRoot[selectedElfIndex];
            }
        }

        // costumeList is set only for the three known kinds, so selectedType must be set first.
        // Every slot this elf wears in any item of the kind is turned off. Owners are left as they
        // are, and the base wing or wand is not shown here.
        for (int i = 0; i < costumeList.Length; i++)
        {
            ElfCostumeItem item = costumeList[i];
            if (item.costumeOnOFFBox != null)
            {
                for (int j = 0; j < item.costumeOnOFFBox.Length; j++)
                {
                    if (item.elfIndexUsingCostume[j] == selectedElfIndex && item.costumeOnOFFBox[j])
                    {
                        item.costumeOnOFFBox[j] = false;
                        // selectedType still names this kind, so UpdateToUI refreshes item i.
                        UpdateToUI(i);
                        if (!IsExtraElfSelected())
                        {
                            costumeRoot.transform.GetChild(i).gameObject.SetActive(false);
                        }
                        else
                        {
                            SetExtraElfCostumeItem(item, i, false);
                        }
                    }
                }
            }
        }
    }

    public void CheckSelectedElfONOFf()
    {
        // Only the main elf uses these images. The on state is read from
        // CryDataTest.Instance.elfManager, and exactly one of the two images is left active.
        if (IsExtraElfSelected()) { return; }
        if (CryDataTest.Instance.elfManager.elfs[selectedElfIndex].elfIsOn)
        {
            uiManager.mainElfImageOFF.SetActive(false);
            uiManager.mainElfImageOn.SetActive(true);
        }
        else
        {
            uiManager.mainElfImageOn.SetActive(false);
            uiManager.mainElfImageOFF.SetActive(true);
        }
    }
    public bool IsExtraElfSelected()
    {
        // currentExtraIndex 0 means the main elf; 1 and above select an extra elf.
        return (ecmChanager.currentExtraIndex >= 1);
    }
    string UppercaseFirst(string s)
    {
        // Null or empty input gives an empty string.
        if (string.IsNullOrEmpty(s))
        {
            return string.Empty;
        }
        string prevChar = string.Empty;
        string result = string.Empty;
        int index = 0;
        foreach (char c in s)
        {
            // Capitalizes the first character and each one after a space, so hat becomes Hat and
            // staff becomes Staff.
            if (index.Equals(0) || prevChar.Equals(" "))
            {
                result += c.ToString().ToUpper();
            }
            else
            {
                result += c.ToString();
            }
            prevChar = c.ToString();
            index++;
        }
        // A two-character result is made fully upper case, so ab becomes AB.
        if (result.Length.Equals(2))
        {
            result = result.ToUpper();
        }
        return result;
    }
}
