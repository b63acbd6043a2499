/*
 * Handles a click on one shop entry whose row in DataMgr.shopInfo is picked by index. ClickThis
 * records the selection and refuses a garden object already at its lot limit. It then checks the
 * zem or gold balance, passes the negated price to ShowCoin, and only then calls GetReward.
 * GetReward reads the row's get and get_value fields to add currency, seeds or colors, or to build
 * the next variant of a garden object through gardenMgr.
 */
using UnityEngine;

public class ShopItemInfo : MonoBehaviour {

    public int index; // 상점 엑셀 데이터의 index를 의미한다

    public void ClickThis() {
        DataMgr.Instance.currentSelecteShopItem_Index = index; // 이미지에 설정해 놓은 인텍스 번호를 DataMgr으로 전해준다.

        // price names the currency, matched below as ad, cash, zem or gold, and price_value gives
        // the amount.
        string priceType = (string)DataMgr.Instance.shopInfo[index]["price"];
        int priceValue = (int)DataMgr.Instance.shopInfo[index]["price_value"];

        // A garden object already installed up to its lot is refused before anything is paid.
        int getValue = (int)DataMgr.Instance.shopInfo[index]["get_value"];
        if ((string)DataMgr.Instance.shopInfo[index]["get"] == "objShopID" && UIMgr.Instance.CurrentObjeInstalled(getValue) >= (int)DataMgr.Instance.objeInfo[getValue]["lot"]) {
            UIMgr.Instance.PopUPNotice00("이미 모두 구매했습니다.");
            return;
        }

        // The ad and cash cases end without charging or rewarding in this code.
        switch (priceType) {
            case ("ad"):
                break;
            case ("cash"):
                break;
            case ("zem"):
                // For example, a price of 300 zem with 500 held calls ShowCoin(0, 0, -300) and
                // then grants the reward; with 200 held only the notice shows.
                if (DataMgr.Instance.gamedata.zem >= priceValue) {
                    UIMgr.Instance.ShowCoin(0, 0, -priceValue);

                    GetReward(priceValue);
                } else {
                    UIMgr.Instance.PopUPNotice00("보석이 부족합니다.");
                }
                break;
            case ("gold"):
                if (DataMgr.Instance.gamedata.gold >= priceValue) {
                    // Gold goes in ShowCoin's first argument and zem in its third, matching the
                    // reward calls below.
                    UIMgr.Instance.ShowCoin(-priceValue, 00, 0);

                    GetReward(priceValue);
                } else {
                    UIMgr.Instance.PopUPNotice00("골드가 부족합니다.");
                }
                break;
            default:
                // 발생할 수 없는 내용이지만 혹시 몰라 대비한다.
                break;
        }
    }

    private void GetReward(int price) {
        /* 
         * get : 재화 산품 등의 아이템의 종류를 의미한다.
         * get_value : 상품 종류에 따른 수치
         */

        string getType = (string)DataMgr.Instance.shopInfo[index]["get"];
        int getValue = (int)DataMgr.Instance.shopInfo[index]["get_value"];

        // Currency rewards go through ShowCoin, while seed and color rewards add get_value to the
        // matching productInven counter.
        switch (getType) {
            case ("zem"):
                UIMgr.Instance.ShowCoin(0, 0, getValue);
                break;
            case ("gold"):
                UIMgr.Instance.ShowCoin(getValue, 0, 0);
                break;
            case ("token"):
                UIMgr.Instance.ShowCoin(0, getValue, 0);
                break;
            case ("tree"):
                DataMgr.Instance.gamedata.productInven.tree_seed += getValue;
                break;
            case ("grass"):
                DataMgr.Instance.gamedata.productInven.grass_seed += getValue;
                break;
            case ("flower"):
                DataMgr.Instance.gamedata.productInven.flower_seed += getValue;
                break;
            case ("green"):
                DataMgr.Instance.gamedata.productInven.green += getValue;
                break;
            case ("yellow"):
                DataMgr.Instance.gamedata.productInven.yellow += getValue;
                break;
            case ("blue"):
                DataMgr.Instance.gamedata.productInven.blue += getValue;
                break;
            case ("red"):
                DataMgr.Instance.gamedata.productInven.red += getValue;
                break;
            case ("rainbow"):
                DataMgr.Instance.gamedata.productInven.rainbow += getValue;
                break;
            case ("objShopID"):
                int installCount = UIMgr.Instance.CurrentObjeInstalled(getValue);
                int maxBuildCount = (int)DataMgr.Instance.objeInfo[getValue]["lot"];

                // ClickThis has already refused a full object before payment, so this check only
                // repeats that refusal.
                if (installCount >= maxBuildCount) {
                    UIMgr.Instance.PopUPNotice00("이미 모두 구매했습니다.");
                } else {
                    // With one object installed the key is childIndex_1, and its value picks which
                    // child gardenMgr builds next.
                    string childType = "childIndex_" + installCount.ToString(); // 0, 1, 2

                    int childIndex = (int)DataMgr.Instance.objeInfo[getValue][childType];

                    DataMgr.Instance.gardenMgr.BuildSomthing(HierarchyType.obje, childIndex);

                    // The shop closes only after a build.
                    UIMgr.Instance.shopUI.SetActive(false);
                }

                break;
        }
    }
}
