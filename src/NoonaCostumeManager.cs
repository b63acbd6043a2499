/*
 * Runs a costume shop with three kinds (hat, wing, staff) of five items each, writing prices,
 * quantities and bonuses into ElfCostumeUIManager's texts. Purchases spend
 * CryDataTest.Instance.totalGem and add the item's bonus to the tear sum. Each owned copy of an
 * item is a slot in two parallel arrays: a worn flag and the elf wearing it. The equip calls put a
 * copy on the selected elf or take it off, and show or hide the matching model. Per-type work is
 * routed through selectedType and selectedIndex, so a Set*PurchasePopupPrice or *CostumeOnOff call
 * must set them before the shared helpers run.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;



public class NoonaCostumeManager : MonoBehaviour
{
    
    /// <summary>
    /// Init replaces these with five-entry arrays at Start, and item index i matches UI array index
    /// i and costume root child i.
    /// </summary>
    public ElfCostumeItem[] hatList;
    public ElfCostumeItem[] wingList;
    public ElfCostumeItem[] staffList;
    public ElfCostumeUIManager uiManager;
    
    /// <summary>
    /// Only "hat", "wing" and "staff" are matched. With any other value the purchase helpers change
    /// nothing, and TakeOffOtherItem has no list to scan.
    /// </summary>
    public string selectedType;
    public int selectedIndex;
    /// <summary>
    /// These hold the slot index of the copy last put on, and are reset to 0 when a copy is taken
    /// off.
    /// </summary>
    public int selectedHatIndex;
    public int selectedWingIndex;
    public int selectedStaffIndex;
    /// <summary>
    /// Which elf the equip calls act on; it picks the costume root and is stored in
    /// elfIndexUsingCostume for each worn slot.
    /// </summary>
    public int selectedElfIndex;
    
    /// <summary>
    /// The order matters: the arrays must exist before they are filled, and the bonuses read the
    /// filled items. SetAllBounus also overwrites the bonus texts that MakeHat and MakeStaff wrote.
    /// </summary>
    public void Start()
    {
        Init();
        InitBaseInfo();
        SetAllBounus();
    }
    
    /// <summary>
    /// Any inspector-assigned arrays are discarded. The length 5 drives every later loop, so the UI
    /// text arrays need at least five entries per kind.
    /// </summary>
    public void Init()
    {
        hatList = new ElfCostumeItem[5];
        wingList = new ElfCostumeItem[5];
        staffList = new ElfCostumeItem[5];
    }

    void InitBaseInfo()
    {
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

    /// <summary>
    /// Hat price is (index + 1) * 20, so index 0 costs 20 and index 4 costs 100.
    /// </summary>
    public ElfCostumeItem MakeHat(int index)
    {
        ElfCostumeItem result = new ElfCostumeItem();
        result.price = (index + 1) * 20;
        result.type = "hat";
        uiManager.hatQuantityTexts[index].text = result.currentQuantity.ToString();
        uiManager.hatCostTexts[index].text = "보석 " + result.price.ToString();
        // bonusHeart still holds the new item's initial value here; the real bonus text is written
        // later by SetAllBounus.
        uiManager.hatBonusTexts[index].text = "+" + CryDataTest.Instance.FakeDisplay((int)result.bonusHeart , result.bonusHeartDegree);
        return result;

    }

    public ElfCostumeItem MakeWing(int index)
    {
        ElfCostumeItem result = new ElfCostumeItem();
        // Wings cost 20 more than the hat at the same index: index 0 costs 40 and index 4 costs
        // 120. No bonus text is written here.
        result.price = (index + 1) * 20 + 20;
        result.type = "wing";
        uiManager.wingQuantityTexts[index].text = result.currentQuantity.ToString();
        uiManager.wingCostTexts[index].text = "보석 " + result.price.ToString();
        return result;

    }

    public ElfCostumeItem MakeStaff(int index)
    {
        ElfCostumeItem result = new ElfCostumeItem();
        // Staffs cost 40 more than the hat at the same index: index 0 costs 60 and index 4 costs
        // 140.
        result.price = (index + 1) * 20 + 40;
        result.type = "staff";
        uiManager.staffQuantityTexts[index].text = result.currentQuantity.ToString();
        uiManager.staffCostTexts[index].text = "보석 " + result.price.ToString();
        uiManager.staffBonusTexts[index].text = "+" + CryDataTest.Instance.FakeDisplay((int)result.bonusHeart , result.bonusHeartDegree);
        return result;

    }

    /// <summary>
    /// The bonus scales with the player's tearPoint and the item's price. For example, tearPoint 3
    /// and price 20 give 3 * 20 * 50 = 3000 before any degree scaling.
    /// </summary>
    void SetBonusHeart(ElfCostumeItem item)
    {
        

        string addedAmountDegree =  CryDataTest.Instance.tearPointDegree;

        long addedAmount = CryDataTest.Instance.tearPoint * item.price * 50;

        // The unscaled copy is kept so the code can tell whether DecideDegreeForHighNumber reduced
        // the number.
        long unscaledAmount = addedAmount;

        CryDataTest.Instance.DecideDegreeForHighNumber(ref addedAmount, ref item.bonusHeartDegree);

        // If scaling shrank the amount, the degree moves exactly one step above tearPointDegree,
        // using its numeric form from TextToNumber and back through IntToLetters.
        if (addedAmount < unscaledAmount)
        {
            addedAmountDegree = CryDataTest.Instance.IntToLetters(CryDataTest.Instance.TextToNumber(addedAmountDegree) + 1);
        }

        item.bonusHeart = addedAmount;
        // The final degree comes from tearPointDegree, replacing whatever the scaling call wrote
        // into the item's degree.
        item.bonusHeartDegree = addedAmountDegree;

    }
    
    /// <summary>
    /// BuySelectedItem and its helpers read these two fields, so they describe the item whose popup
    /// was last opened.
    /// </summary>
    void SetPurchaseInfo(int index, string type)
    {
        selectedType = type;
        selectedIndex = index;
    }

    public void SetHatPurchasePopupPrice(int index)
    {
        SetPurchaseInfo(index, "hat");
        // The popup's child named "cost" shows the price in the same gem format as the shop list;
        // the index must be 0 to 4.
        CryDataTest.Instance.purchasePopup.transform.Find("cost").GetComponent<TextMeshProUGUI>().text = "보석 " + hatList[index].price.ToString();
    }
    public void SetWingPurchasePopupPrice(int index)
    {
        SetPurchaseInfo(index, "wing");
        CryDataTest.Instance.purchasePopup.transform.Find("cost").GetComponent<TextMeshProUGUI>().text = "보석 " + wingList[index].price.ToString();
    }
    public void SetStaffPurchasePopupPrice(int index)
    {
        SetPurchaseInfo(index, "staff");
        CryDataTest.Instance.purchasePopup.transform.Find("cost").GetComponent<TextMeshProUGUI>().text = "보석 " + staffList[index].price.ToString();
    }

    
    //의상을 구입하면 열림.
    public void BuySelectedItem()
    {
        // When the item is unaffordable the call returns with no state or UI changed.
        if (IsTooExpensive(selectedIndex)) { return; }
        MinusCost(selectedIndex);
        // Quantity rises and a new slot is added before UpdateToUI, so the refreshed counts
        // include the new copy.
        PlusQuantity(selectedIndex);
        IncreaseOnOffSpace(selectedIndex);
        UpdateToUI(selectedIndex);
        // This must run after PlusQuantity, because it reveals the item only when the quantity has
        // just become 1.
        CheckNeedOpenUI(selectedIndex);
        // Every purchase adds the item's stored bonus again; that bonus was computed once at
        // Start.
        PlusBonusToTotal(selectedIndex);
        CryDataTest.Instance.DisplayAllInfo();
    }

    // A price equal to totalGem is still allowed.
    bool IsTooExpensive(int index)
    {
        // An unrecognized selectedType leaves this false, letting the purchase proceed while every
        // helper changes nothing. For example, totalGem 20 and a hat at index 0 (price 20) is
        // affordable and leaves 0 gems.
        bool isTooExpensive = false;
        if (selectedType == "hat")
        {
            isTooExpensive = (CryDataTest.Instance.totalGem < hatList[index].price);
        }
        else if (selectedType == "wing")
        {
            isTooExpensive = (CryDataTest.Instance.totalGem < wingList[index].price);
        }
        else if (selectedType == "staff")
        {
            isTooExpensive = (CryDataTest.Instance.totalGem < staffList[index].price);
        }
        return isTooExpensive;
    }

    /// <summary>
    /// The three checks are independent ifs, but only one can match the current selectedType.
    /// </summary>
    void PlusBonusToTotal(int index)
    {
        if(selectedType == "hat")
        {
            var hat = hatList[index];
            Util.AddBonusTearToTearSum(hat.bonusHeartDegree, hat.bonusHeart);
        }
        if (selectedType == "wing")
        {
            var wing = wingList[index];
            Util.AddBonusTearToTearSum(wing.bonusHeartDegree, wing.bonusHeart);
        }
        if (selectedType == "staff")
        {
            var staff = staffList[index];
            Util.AddBonusTearToTearSum(staff.bonusHeartDegree, staff.bonusHeart);
        }
    }

    void IncreaseOnOffSpace(int index)
    {
        if (selectedType == "hat")
        {
            var hat = hatList[index];
            IncreaseONOFFArray(hat);
        }
        if (selectedType == "wing")
        {
            var wing = wingList[index];
            IncreaseONOFFArray(wing);
        }
        if (selectedType == "staff")
        {
            var staff = staffList[index];
            IncreaseONOFFArray(staff);
        }
    }
    
    /// <summary>
    /// The first purchase allocates one-slot arrays, and each later one grows both by one.
    /// Array.Resize keeps the existing flags and elf indices, and the new slot starts unworn with
    /// elf 0. The equip loops index both arrays with the same i, so the two must stay the same
    /// length; three purchases give length 3.
    /// </summary>
    void IncreaseONOFFArray(ElfCostumeItem item)
    {
        if (item.costumeOnOFFBox == null)
        {
            item.costumeOnOFFBox = new bool[1];
            item.elfIndexUsingCostume = new int[1];
        }
        else
        {
            System.Array.Resize(ref item.costumeOnOFFBox, item.costumeOnOFFBox.Length + 1);
            System.Array.Resize(ref item.elfIndexUsingCostume, item.elfIndexUsingCostume.Length + 1);
        }
    }
    
    public void UpdateToUI(int index)
    {
        //갯수 텍스트
        if (selectedType == "hat")
        {
            uiManager.hatQuantityTexts[index].text = hatList[index].currentQuantity.ToString();
            // The count text is the Util on-count, a slash, then the Util off-count of this item's
            // slots.
            uiManager.hatActiveNumTexts[index].text = Util.CountOnItem(hatList[index].costumeOnOFFBox) + "/"+ Util.CountOFFItem(hatList[index].costumeOnOFFBox);
            uiManager.hatActiveNumTexts[index].gameObject.SetActive(true);
        }
        if (selectedType == "wing")
        {
            uiManager.wingQuantityTexts[index].text = wingList[index].currentQuantity.ToString();
            uiManager.wingActiveNumTexts[index].text = Util.CountOnItem(wingList[index].costumeOnOFFBox) + "/" + Util.CountOFFItem(wingList[index].costumeOnOFFBox);
            uiManager.wingActiveNumTexts[index].gameObject.SetActive(true);
        }
        if (selectedType == "staff")
        {
            uiManager.staffQuantityTexts[index].text = staffList[index].currentQuantity.ToString();
            uiManager.staffActiveNumTexts[index].text = Util.CountOnItem(staffList[index].costumeOnOFFBox) + "/" + Util.CountOFFItem(staffList[index].costumeOnOFFBox);
            uiManager.staffActiveNumTexts[index].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// The quantity is 1 only right after the first purchase of an item, so the sealed panel is
    /// revealed once per item.
    /// </summary>
    void CheckNeedOpenUI(int index)
    {
        if (selectedType == "hat")
        {
            var hat = hatList[index];
            if(hat.currentQuantity == 1)
            {
                OpenSealedUI(index);
            }
        }
        if (selectedType == "wing")
        {
            var wing = wingList[index];
            if (wing.currentQuantity == 1)
            {
                OpenSealedUI(index);
            }
        }
        if (selectedType == "staff")
        {
            var staff = staffList[index];
            if (staff.currentQuantity == 1)
            {
                OpenSealedUI(index);
            }
        }
    }
    void OpenSealedUI(int index)
    {
        if (selectedType == "hat")
        {
            var root = uiManager.hatQuantityTexts[index];
            // The quantity text's parent object is the panel that is switched on.
            root.gameObject.transform.parent.gameObject.SetActive(true);
            uiManager.hatActiveNumTexts[index].gameObject.SetActive(true);
        }
        if (selectedType == "wing")
        {
            var root = uiManager.wingQuantityTexts[index];
            root.gameObject.transform.parent.gameObject.SetActive(true);
            uiManager.wingActiveNumTexts[index].gameObject.SetActive(true);
        }
        if (selectedType == "staff")
        {
            var root = uiManager.staffQuantityTexts[index];
            root.gameObject.transform.parent.gameObject.SetActive(true);
            uiManager.staffActiveNumTexts[index].gameObject.SetActive(true);
        }
    }
    
    void PlusQuantity(int index)
    {
        if (selectedType == "hat")
        {
            var hat = hatList[index];
            hat.currentQuantity += 1;
        }
        if (selectedType == "wing")
        {
            var wing = wingList[index];
            wing.currentQuantity += 1;
        }
        if (selectedType == "staff")
        {
            var staff = staffList[index];
            staff.currentQuantity += 1;
        }
    }

    void MinusCost(int index)
    {
        if (selectedType == "hat")
        {
            // IsTooExpensive runs first in BuySelectedItem, so totalGem does not go below zero on
            // that path.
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
    
    //기존 데이터 넣기.
    public void SetAllBounus()
    {
        // bonusHeart is narrowed to int for FakeDisplay, with its degree passed alongside.
        for (int i = 0; i < hatList.Length; i++)
         {
            var hat = hatList[i];
            SetBonusHeart(hat);
            uiManager.hatBonusTexts[i].text = "+" +  CryDataTest.Instance.FakeDisplay((int)hat.bonusHeart , hat.bonusHeartDegree) ;
         }
        for (int i = 0; i < wingList.Length; i++)
        {
            var wing = wingList[i];
            SetBonusHeart(wing);
            uiManager.wingBonusTexts[i].text = "+" + CryDataTest.Instance.FakeDisplay((int)wing.bonusHeart, wing.bonusHeartDegree);
        }
        for (int i = 0; i < staffList.Length; i++)
        {
            var staff = staffList[i];
            SetBonusHeart(staff);
            uiManager.staffBonusTexts[i].text = "+" + CryDataTest.Instance.FakeDisplay((int)staff.bonusHeart, staff.bonusHeartDegree);
        }
    }
    
    //원하는 공주에게 원하는 의상을 입히기
    public void HatCostumeOnOff(int index)
    {
        // Setting the type first makes TakeOffOtherItem and UpdateToUI act on hats.
        selectedType = "hat";
        selectedIndex = index;
        var item = hatList[index];
        // An item never bought has no slot array, so the click does nothing.
        if(item.costumeOnOFFBox == null)
        {
            return;
        }
        
        FindTheFirstAbleHat();
        UpdateToUI(index);
    }

    public void WingCostumeOnOff(int index)
    {
        selectedType = "wing";
        selectedIndex = index;
        var item = wingList[index];
        if (item.costumeOnOFFBox == null)
        {
            return;
        }

        FindTheFirstAbleWing();
        UpdateToUI(index);
    }

    public void StaffCostumeOnOff(int index)
    {
        selectedType = "staff";
        selectedIndex = index;
        var item = staffList[index];
        if (item.costumeOnOFFBox == null)
        {
            return;
        }

        FindTheFirstAbleStaff();
        UpdateToUI(index);
    }
    
    /// <summary>
    /// Slots are scanned in order, and the first one that is either worn by this elf or free
    /// decides the outcome. For example, with slots [worn by elf 2, free] and selectedElfIndex 0,
    /// slot 0 is skipped and slot 1 is put on. If every slot is worn by other elves, nothing
    /// changes.
    /// </summary>
    void FindTheFirstAbleHat()
    {
        var item = hatList[selectedIndex];

        for (int i = 0; i < item.costumeOnOFFBox.Length; i++)
        {
            // A copy this elf wears is taken off; otherwise the first free copy is put on.
            if (item.costumeOnOFFBox[i] && item.elfIndexUsingCostume[i] == selectedElfIndex)
            {
                //같은 아이를 두번 누르겠다.
                item.costumeOnOFFBox[i] = false;
                // The slot goes back to elf 0, which does no harm because matches also require the
                // worn flag.
                selectedHatIndex = 0;
                item.elfIndexUsingCostume[i] = 0;
                Debug.Log(i + "번째 모자를 해제했습니다");
                // The elf's hat root keeps one child per hat item, and child selectedIndex is this
                // hat's model.
                uiManager.hatRoot[selectedElfIndex].transform.GetChild(selectedIndex).gameObject.SetActive(false);
                return;
            }
            else if (!item.costumeOnOFFBox[i])
            {
                // This clears every hat copy the current elf wears, including this item, so the
                // elf ends with at most one hat. If the elf wore a later slot of this same item,
                // that slot is freed and this earlier one is worn instead.
                TakeOffOtherItem();
                item.costumeOnOFFBox[i] = true;
                selectedHatIndex = i;
                item.elfIndexUsingCostume[i] = selectedElfIndex;
                Debug.Log(i + "번째 모자를 착용하였습니다");
                //CostumeRoot GameObject 찾아서 하나 Active하기
                uiManager.hatRoot[selectedElfIndex].transform.GetChild(selectedIndex).gameObject.SetActive(true);
                return;
            }
        }
    }
    
    /// <summary>
    /// Same rules as the hat version, applied to wings, wingRoot and selectedWingIndex.
    /// </summary>
    void FindTheFirstAbleWing()
    {
        var item = wingList[selectedIndex];

        for (int i = 0; i < item.costumeOnOFFBox.Length; i++)
        {
            if (item.costumeOnOFFBox[i] && item.elfIndexUsingCostume[i] == selectedElfIndex)
            {
                //같은 아이를 두번 누르겠다.
                item.costumeOnOFFBox[i] = false;
                selectedWingIndex = 0;
                item.elfIndexUsingCostume[i] = 0;
                Debug.Log(i + "번째 날개를 해제했습니다");
                uiManager.wingRoot[selectedElfIndex].transform.GetChild(selectedIndex).gameObject.SetActive(false);
                return;
            }
            else if (!item.costumeOnOFFBox[i])
            {
                // This strips the elf's other wings before the new slot is marked worn.
                TakeOffOtherItem();

                item.costumeOnOFFBox[i] = true;
                selectedWingIndex = i;
                item.elfIndexUsingCostume[i] = selectedElfIndex;
                Debug.Log(i + "번째 날개를 착용하였습니다");
                //CostumeRoot GameObject 찾아서 하나 Active하기
                uiManager.wingRoot[selectedElfIndex].transform.GetChild(selectedIndex).gameObject.SetActive(true);
                return;
            }
        }
    }
    
    /// <summary>
    /// Same rules as the hat version, applied to staffs, staffRoot and selectedStaffIndex.
    /// </summary>
    void FindTheFirstAbleStaff()
    {
        var item = staffList[selectedIndex];

        for (int i = 0; i < item.costumeOnOFFBox.Length; i++)
        {
            if (item.costumeOnOFFBox[i] && item.elfIndexUsingCostume[i] == selectedElfIndex)
            {
                //같은 아이를 두번 누르겠다.
                item.costumeOnOFFBox[i] = false;
                selectedStaffIndex = 0;
                item.elfIndexUsingCostume[i] = 0;
                Debug.Log(i + "번째 지팡이를 해제했습니다");
                uiManager.staffRoot[selectedElfIndex].transform.GetChild(selectedIndex).gameObject.SetActive(false);
                return;
            }
            else if (!item.costumeOnOFFBox[i])
            {
                // This strips the elf's other staffs before the new slot is marked worn.
                TakeOffOtherItem();
                item.costumeOnOFFBox[i] = true;
                selectedStaffIndex = i;
                item.elfIndexUsingCostume[i] = selectedElfIndex;
                Debug.Log(i + "번째 지팡이를 착용하였습니다");
                //CostumeRoot GameObject 찾아서 하나 Active하기
                uiManager.staffRoot[selectedElfIndex].transform.GetChild(selectedIndex).gameObject.SetActive(true);
                return;
            }
        }
    }

    /// <summary>
    /// selectedType must be one of the three kinds, since otherwise costumeList stays null when the
    /// loop reads its length.
    /// </summary>
    void TakeOffOtherItem()
    {
        GameObject costumeRoot = null;
        ElfCostumeItem[] costumeList = null;
        if (selectedType == "hat")
        {
            costumeList = hatList;
            costumeRoot = uiManager.hatRoot[selectedElfIndex];
        }
        else if (selectedType == "wing")
        {
            costumeList = wingList;
            costumeRoot = uiManager.wingRoot[selectedElfIndex];
        }
        else if (selectedType == "staff")
        {
            costumeList = staffList;
            costumeRoot = uiManager.staffRoot[selectedElfIndex];
        }

        for (int i = 0; i < costumeList.Length; i++)
        {
            var item = costumeList[i];
            // Items that were never bought have no slots and are skipped.
            if(item.costumeOnOFFBox != null)
            {
                for (int j = 0; j < item.costumeOnOFFBox.Length; j++)
                {
                    // Only the worn flag is cleared; the elf index stays in the slot, but it is
                    // ignored once the flag is false.
                    if (item.elfIndexUsingCostume[j] == selectedElfIndex && item.costumeOnOFFBox[j])
                    {
                        item.costumeOnOFFBox[j] = false;

                        // UpdateToUI reads selectedType, so it refreshes item i of the same kind
                        // being equipped.
                        UpdateToUI(i);
                        // Child i of the elf's root is the model for item i, so it is hidden along
                        // with the freed slot.
                        costumeRoot.transform.GetChild(i).gameObject.SetActive(false);
                    }
                }
            }
            

        }
    }
    
    
}
