/*
 * Builds and switches the game's whole UI from one persistent singleton object. Awake keeps only
 * the first instance, then caches the children of its four mode roots into arrays. The UISET_
 * methods later toggle those arrays as whole screens. Start fills the shop texts, sizes the
 * scrolling rows, hides shop objects already bought and shows the coin totals, in that order. The
 * UISet*Info methods read tables and save data from DataMgr.Instance and write them into fixed
 * child slots of the row transforms. The pause, notice and scene methods move
 * DataMgr.Instance.currentState between paired states, and the confirm button reads that state
 * back.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
public class UIMgr : MonoBehaviour {
	/// <summary>
	/// Set by the first UIMgr to wake. Any later copy, such as one in a reloaded scene, destroys
	/// itself, so every caller reaches this object through Instance.
	/// </summary>
	public static UIMgr Instance = null;
	public GameObject UISetMainRoot, UiSetGardenRoot, UiSetBattleRoot;

	/// <summary>
	/// These four arrays are rebuilt in Initialize from the children of the main, battle, garden
	/// and popup roots, so values set in the inspector are overwritten.
	/// </summary>
	public GameObject[] UISet_MainMenu;
	public GameObject[] UISet_Battle;
	public GameObject[] UISet_Garden;
	public GameObject[] UISet_PopUP;
	public GameObject gameCoinSet;
	public GameObject dialogBox;
	public int current_used_dialogBox;
	public GameObject fader;

	public GameObject Ask_leaveTown, pause_in_battle, pause_in_town, town_name;
	public GameObject count_down;// 게임 시작하기 전 탄간 멈춤.
	GameObject temp;   // 일시적 용도...	
	public Sprite[] spr_dialogbox;    // 다이얼로그 박스 일러스트.

	[Header("[ FOR DEBUG ]")]
	public GameObject debugInfo;   // 일시적 용도....
	public Text debug_0;

	[Header("[ COIN ]")]
	public Text gold;
	public Text token, gem;
	
	[Header("[ STORE ]")]
	public GameObject shopUI;

    [Header("[ PRODUCT ]")]
    public GameObject productUI;

    public Text product_green, product_blue, product_yellow, product_red, product_rainbow, product_tree_seed, product_grass_seed, product_flower_seed;
    public Transform productPanelTr;

    [Header("[ CURRENT QUEST ACHIEVE  ]")]
	public GameObject quest_achieve;
	public Text[] quest_achieve_txt;
	public Image[] quest_achieve_icon;

	[Header("[ GARDEN  ]")]
	public GameObject fairyShop;
	public GameObject petShop,PoomInfo,nunaInfo;
	public Text gardenInfo_Exp;
	public Transform gardenInfo_ExpBar;

	[Header("[ BATTLE ]")]
	public GameObject cardtRoot;
	public Transform[] card_referenceTr;
	public Transform[] cardDropTr;
	public Transform hp_poom,hp_monster;
	public Text monReserveSkill, poomBattleValue, monsterBattleValue, skillCount, costCount;


	[Header("[ BATTLE RESULT ]")]
	public GameObject battleResult;
	public Text battle_result, result_gold, result_material, result_color;
	public Transform result_00_tr, result_01_tr, result_02_tr, result_03_tr, result_coin_tr;
	[Header("[ MAIN TITLE ]")]
	public GameObject AskQuitPanel;
	public Toggle SfxOption, BGMOption;
	public GameObject newGame, continueGame, askNewGame;

	[Header("[ EVENT ]")]
	public List<GameObject> event_UI_list;

	[Header("[ NOTICE ]")]
	public GameObject notice_00;
	public Text notice_00_txt;
	public GameObject notice_01;
	public Text notice_01_txt;

	[Header("[ GRID LAYOUT ]")]
	public Transform gardenInfo_tree_tr;
	public Transform gardenInfo_grass_tr;
	public Transform gardenInfo_flower_tr;
	public Transform gardenInfo_obje_tr;

	public Transform shop_materialRootTr;
	public Transform shop_objeRootTr;
	public Transform shop_goldTr, shop_zemTr, shop_tokenTr;	
	public Transform storage_tree_tr, storage_grass_tr, storage_flower_tr;
	public Transform petShop_tr;
	public Transform fiaryShop_tr;
	public Transform poomInfo_stat_tr, poomInfo_skillAttack_tr, poomInfo_skillDefence_tr, poomInfo_skillMagic_tr;
	public Transform poomInfo_costume_tr;
	public Transform nunaInfo_nuna_tr, nunaInfo_obj_tr, nunaInfo_tear_tr;



	/// <summary>
	/// Child indices of this object's four mode roots. The hierarchy must keep that child order,
	/// because Initialize and the UISET_ switches find each mode by position.
	/// </summary>
	int main = 0, garden = 1, battle = 2, popup = 3;

	/// <summary>
	/// The singleton check runs in Awake so Instance is set before any other object's Start uses
	/// it.
	/// </summary>
	void Awake()
	{
		// A second copy stops here: it destroys itself and never reaches Initialize, so the cached
		// arrays of the surviving instance stay as they are.
		if (Instance != null)
			Destroy(gameObject); // 그 자기 자신을 삭제하기
		else {
			Instance = this; // 이 gameObject 최초 요청이면, DontDestroyOnLoad()
			DontDestroyOnLoad(gameObject);
			Initialize();
		}
	}
	/// <summary>
	/// Activates every root before caching, so every mode's panels exist and are active at first.
	/// The first UISET_ call then chooses which ones stay visible.
	/// </summary>
	void Initialize()
	{
		
		// 첫화면에 보여 지는 것들 
		UiSetBattleRoot.SetActive(true);
		UiSetGardenRoot.SetActive(true);
		UISetMainRoot.SetActive(true);

		// 켜기
		transform.GetChild(main).gameObject.SetActive(true);
		transform.GetChild(garden).gameObject.SetActive(true);
		transform.GetChild(battle).gameObject.SetActive(true);
		transform.GetChild(popup).gameObject.SetActive(true);
		
		// Sets up LeanTween with a fixed capacity before any tween is started.
		LeanTween.init(800);

		// 전투모드 UI set........
		int battleSetCount = transform.GetChild(battle).gameObject.transform.childCount;
		// Each array holds the direct children of one mode root, in hierarchy order, and only
		// those. Deeper children are switched only through their parents.
		UISet_Battle = new GameObject[battleSetCount];
		for (var i = 0; i < battleSetCount; i++)
		{
			UISet_Battle[i] = transform.GetChild(battle).gameObject.transform.GetChild(i).gameObject;


		}
		// main menu..
		int mainSetCount = transform.GetChild(main).gameObject.transform.childCount;
		UISet_MainMenu = new GameObject[mainSetCount];
		for (var i = 0; i < mainSetCount; i++)
		{
			UISet_MainMenu[i] = transform.GetChild(main).gameObject.transform.GetChild(i).gameObject;
		}
		// garden..
		int gardenSetCount = transform.GetChild(garden).gameObject.transform.childCount;
		UISet_Garden = new GameObject[gardenSetCount];
		for (var i = 0; i < gardenSetCount; i++)
		{
			UISet_Garden[i] = transform.GetChild(garden).gameObject.transform.GetChild(i).gameObject;
		}

		// popup..
		int popupSetCount = transform.GetChild(popup).gameObject.transform.childCount;
		UISet_PopUP = new GameObject[popupSetCount];
		for (var i = 0; i < popupSetCount; i++)
		{
			UISet_PopUP[i] = transform.GetChild(popup).gameObject.transform.GetChild(i).gameObject;
		}

		// Replaces spr_dialogbox with every sprite under Resources path Image/dialog and resets
		// the selected dialog box index to the first one.
		spr_dialogbox = Resources.LoadAll<Sprite>("Image/dialog");
		current_used_dialogBox = 0;


	}
	/// <summary>
	/// UISetShopInfo must run before SetAllLayout, because SetAllLayout ends with
	/// DisableSelledObjeInShop hiding cells. ShowCoin with zero deltas only refreshes the three
	/// coin texts.
	/// </summary>
	void Start()
	{
		UISetShopInfo();
		SetAllLayout();
		ShowCoin(0, 0, 0);
	}
	/// <summary>
	/// Resizes each listed row container to fit its child count, then hides bought objects. A new
	/// scrolling row needs its own SetLayoutSize call here.
	/// </summary>
	void SetAllLayout()
	{
		SetLayoutSize(gardenInfo_tree_tr);
		SetLayoutSize(gardenInfo_grass_tr);
		SetLayoutSize(gardenInfo_flower_tr);
		SetLayoutSize(gardenInfo_obje_tr);

		SetLayoutSize(shop_materialRootTr);
		SetLayoutSize(shop_objeRootTr);
		SetLayoutSize(shop_goldTr);
		SetLayoutSize(shop_zemTr);
		SetLayoutSize(shop_tokenTr);

		SetLayoutSize(storage_tree_tr);
		SetLayoutSize(storage_grass_tr);
		SetLayoutSize(storage_flower_tr);

		SetLayoutSize(petShop_tr);
		SetLayoutSize(fiaryShop_tr);

		SetLayoutSize(poomInfo_stat_tr);
		SetLayoutSize(poomInfo_skillAttack_tr);
		SetLayoutSize(poomInfo_skillDefence_tr);
		SetLayoutSize(poomInfo_skillMagic_tr);
		SetLayoutSize(poomInfo_costume_tr);

		SetLayoutSize(nunaInfo_nuna_tr);
		SetLayoutSize(nunaInfo_obj_tr);
		SetLayoutSize(nunaInfo_tear_tr);

		// Runs after the obje cells have been sized, so the content width still counts the cells
		// that are about to be hidden.
		DisableSelledObjeInShop();
	}

	
	/// <summary>
	/// Fills the four stat upgrade rows and the three skill grids of the Poom panel. Each stat row
	/// keeps fixed slots: child 1 is the lock overlay, child 2 the cost panel, child 3 the title
	/// and child 4 the value. Levels are 1-based: level 3 reads row poomInfo[2].
	/// </summary>
	public void UISetPoomInfo()
	{
		int lv;
		int stat;
		int requestLV;

        
		// --------------   HP  --------------
		lv = DataMgr.Instance.gamedata.poom_hpLV;
		Text titleText = poomInfo_stat_tr.GetChild(0).GetChild(3).gameObject.GetComponentInChildren<Text>();
		titleText.text = "체력 LV " + lv.ToString();
		// A level of zero or one past the last poomInfo row makes this index fail, so saved levels
		// must stay within the table.
		stat = (int)DataMgr.Instance.poomInfo[lv - 1]["hp"];
		Text valueText = poomInfo_stat_tr.GetChild(0).GetChild(4).gameObject.GetComponentInChildren<Text>();
		valueText.text = stat.ToString();
		requestLV = (int)DataMgr.Instance.poomInfo[lv - 1]["requestLV_hp"];
		// The row is locked while the garden level is below the row's requirement. The lock
		// overlay shows the needed garden level and the button is disabled. Otherwise the cost
		// panel shows and the button works.
		if (DataMgr.Instance.gamedata.garden_level < requestLV)// garden level request
		{

			poomInfo_stat_tr.GetChild(0).GetChild(1).gameObject.SetActive(true);
			poomInfo_stat_tr.GetChild(0).GetChild(2).gameObject.SetActive(false);
			poomInfo_stat_tr.GetChild(0).gameObject.GetComponent<Button>().enabled = false;
			Text LockText = poomInfo_stat_tr.GetChild(0).GetChild(1).GetChild(1).gameObject.GetComponentInChildren<Text>();
			LockText.text = "정원 LV " + requestLV.ToString();
		}
		else
		{
			poomInfo_stat_tr.GetChild(0).GetChild(1).gameObject.SetActive(false);
			poomInfo_stat_tr.GetChild(0).GetChild(2).gameObject.SetActive(true);
			poomInfo_stat_tr.GetChild(0).gameObject.GetComponent<Button>().enabled = true;
			Text costText = poomInfo_stat_tr.GetChild(0).GetChild(2).GetChild(0).GetChild(0).gameObject.GetComponent<Text>();
			int requestCoin = (int)DataMgr.Instance.poomInfo[lv - 1]["requestCoin_hp"];
			costText.text = requestCoin.ToString();
		}


		// --------------   치유력  --------------
		lv = DataMgr.Instance.gamedata.poom_healLV;
		titleText = poomInfo_stat_tr.GetChild(1).GetChild(3).gameObject.GetComponentInChildren<Text>();
		titleText.text = "치유력 LV " + lv.ToString();
		// The heal row reads the attack columns, including the key spelled requesteLV_att, so the
		// table must keep these key names.
		stat = (int)DataMgr.Instance.poomInfo[lv - 1]["attack"];
		valueText = poomInfo_stat_tr.GetChild(1).GetChild(4).gameObject.GetComponentInChildren<Text>();
		valueText.text = stat.ToString();
		requestLV = (int)DataMgr.Instance.poomInfo[lv - 1]["requesteLV_att"];
		if (DataMgr.Instance.gamedata.garden_level < requestLV)// garden level request
		{

			poomInfo_stat_tr.GetChild(1).GetChild(1).gameObject.SetActive(true);
			poomInfo_stat_tr.GetChild(1).GetChild(2).gameObject.SetActive(false);
			poomInfo_stat_tr.GetChild(1).gameObject.GetComponent<Button>().enabled = false;
			Text LockText = poomInfo_stat_tr.GetChild(1).GetChild(1).GetChild(1).gameObject.GetComponentInChildren<Text>();
			LockText.text = "정원 LV " + requestLV.ToString();
		}
		else
		{
			poomInfo_stat_tr.GetChild(1).GetChild(1).gameObject.SetActive(false);
			poomInfo_stat_tr.GetChild(1).GetChild(2).gameObject.SetActive(true);
			poomInfo_stat_tr.GetChild(1).gameObject.GetComponent<Button>().enabled = true;
			Text costText = poomInfo_stat_tr.GetChild(1).GetChild(2).GetChild(0).GetChild(0).gameObject.GetComponent<Text>();
			int requestCoin = (int)DataMgr.Instance.poomInfo[lv - 1]["requestCoin_att"];
			costText.text = requestCoin.ToString();
		}



		// --------------   방어력  --------------
		lv = DataMgr.Instance.gamedata.poom_defenceLV;
		titleText = poomInfo_stat_tr.GetChild(2).GetChild(3).gameObject.GetComponentInChildren<Text>();
		titleText.text = "방어력 LV " + lv.ToString();
		stat = (int)DataMgr.Instance.poomInfo[lv - 1]["defence"];
		valueText = poomInfo_stat_tr.GetChild(2).GetChild(4).gameObject.GetComponentInChildren<Text>();
		valueText.text = stat.ToString();
		requestLV = (int)DataMgr.Instance.poomInfo[lv - 1]["requestLV_def"];
		if (DataMgr.Instance.gamedata.garden_level < requestLV)// garden level request
		{

			poomInfo_stat_tr.GetChild(2).GetChild(1).gameObject.SetActive(true);
			poomInfo_stat_tr.GetChild(2).GetChild(2).gameObject.SetActive(false);
			poomInfo_stat_tr.GetChild(2).gameObject.GetComponent<Button>().enabled = false;
			Text LockText = poomInfo_stat_tr.GetChild(2).GetChild(1).GetChild(1).gameObject.GetComponentInChildren<Text>();
			LockText.text = "정원 LV " + requestLV.ToString();
		}
		else
		{
			poomInfo_stat_tr.GetChild(2).GetChild(1).gameObject.SetActive(false);
			poomInfo_stat_tr.GetChild(2).GetChild(2).gameObject.SetActive(true);
			poomInfo_stat_tr.GetChild(2).gameObject.GetComponent<Button>().enabled = true;
			Text costText = poomInfo_stat_tr.GetChild(2).GetChild(2).GetChild(0).GetChild(0).gameObject.GetComponent<Text>();
			int requestCoin = (int)DataMgr.Instance.poomInfo[lv - 1]["requestCoin_def"];
			costText.text = requestCoin.ToString();
		}




		// --------------   스킬 개수  --------------	
		lv = DataMgr.Instance.gamedata.poom_skillCountLV;
		titleText = poomInfo_stat_tr.GetChild(3).GetChild(3).gameObject.GetComponentInChildren<Text>();
		titleText.text = "스킬 LV " +lv.ToString();
		stat = (int)DataMgr.Instance.poomInfo[lv - 1]["skill_count"];
		valueText = poomInfo_stat_tr.GetChild(3).GetChild(4).gameObject.GetComponentInChildren<Text>();
		valueText.text = stat.ToString();
		requestLV = (int)DataMgr.Instance.poomInfo[lv - 1]["requestLV_skill"];
		if (DataMgr.Instance.gamedata.garden_level < requestLV)// garden level request
		{

			poomInfo_stat_tr.GetChild(3).GetChild(1).gameObject.SetActive(true);
			poomInfo_stat_tr.GetChild(3).GetChild(2).gameObject.SetActive(false);
			poomInfo_stat_tr.GetChild(3).gameObject.GetComponent<Button>().enabled = false;
			Text LockText = poomInfo_stat_tr.GetChild(3).GetChild(1).GetChild(1).gameObject.GetComponentInChildren<Text>();
			LockText.text = "정원 LV " + requestLV.ToString();
		}
		else
		{
			poomInfo_stat_tr.GetChild(3).GetChild(1).gameObject.SetActive(false);
			poomInfo_stat_tr.GetChild(3).GetChild(2).gameObject.SetActive(true);
			poomInfo_stat_tr.GetChild(3).gameObject.GetComponent<Button>().enabled = true;
			Text costText = poomInfo_stat_tr.GetChild(3).GetChild(2).GetChild(0).GetChild(0).gameObject.GetComponent<Text>();
			// The skill count row prices its upgrade in zem, while the three rows above use their
			// requestCoin columns.
			int requestZem = (int)DataMgr.Instance.poomInfo[lv - 1]["requestZem_skill"];
			costText.text = requestZem.ToString();
		}




		// 해당되는 스킬 보여주기...
		Sprite spr;
		Image img;

		// The first healSkillLevel cells get their card sprite and lose the lock, and the
		// remaining cells up to 12 show the lock. For example, level 4 fills cells 0 to 3 and
		// locks cells 4 to 11. The grid needs at least 12 children, and the level must not exceed
		// the child count.
		for (int i = 0; i < DataMgr.Instance.gamedata.poom_healSkillLevel; i++)// HEALING
		{
			img = poomInfo_skillAttack_tr.GetChild(i).GetChild(0).gameObject.GetComponent<Image>();
			spr = DataMgr.Instance.cardSpr[i];
			img.sprite = spr;
			poomInfo_skillAttack_tr.GetChild(i).GetChild(1).gameObject.SetActive(false);
		}
		for (int i = DataMgr.Instance.gamedata.poom_healSkillLevel; i < 12; i++)
		{
			poomInfo_skillAttack_tr.GetChild(i).GetChild(1).gameObject.SetActive(true);
		}

		for (int i = 0; i < DataMgr.Instance.gamedata.poom_defenceSkillLevel; i++)// DEFENCE
		{
			img = poomInfo_skillDefence_tr.GetChild(i).GetChild(0).gameObject.GetComponent<Image>();
			// Defence cards sit after the 12 heal cards in cardSpr. Defence cell i therefore uses
			// cardSpr[i + 12], and magic cell i uses cardSpr[i + 24].
			spr = DataMgr.Instance.cardSpr[i + 12];
			img.sprite = spr;
			poomInfo_skillDefence_tr.GetChild(i).GetChild(1).gameObject.SetActive(false);
		}
		for (int i = DataMgr.Instance.gamedata.poom_defenceSkillLevel; i < 12; i++)
		{
			poomInfo_skillDefence_tr.GetChild(i).GetChild(1).gameObject.SetActive(true);
		}

		for (int i = 0; i < DataMgr.Instance.gamedata.poom_magicSkillLevel; i++)// MAGIC
		{
			img = poomInfo_skillMagic_tr.GetChild(i).GetChild(0).gameObject.GetComponent<Image>();
			spr = DataMgr.Instance.cardSpr[i + 24];
			img.sprite = spr;
			poomInfo_skillMagic_tr.GetChild(i).GetChild(1).gameObject.SetActive(false);
		}
		// The magic grid has only 5 lockable cells, unlike the 12 of the other two grids.
		for (int i = DataMgr.Instance.gamedata.poom_magicSkillLevel; i < 5; i++)
		{
			poomInfo_skillMagic_tr.GetChild(i).GetChild(1).gameObject.SetActive(true);
		}


	}
	/// <summary>
	/// Row i of fairyInfo fills cell i of fiaryShop_tr: child 2 gets the script text and child 1
	/// the zem price. The table must not have more rows than the panel has cells.
	/// </summary>
	public void UISetFairyInfo()
	{
		string script;
		int num;
		for (int i = 0; i < DataMgr.Instance.fairyInfo.Count; i++)
		{
			script = (string)DataMgr.Instance.fairyInfo[i]["script"];
			Text fairy_script = fiaryShop_tr.GetChild(i).GetChild(2).gameObject.GetComponentInChildren<Text>();
			fairy_script.text = script;
			Text fairy_zem = fiaryShop_tr.GetChild(i).GetChild(1).gameObject.GetComponentInChildren<Text>();
			num = (int)DataMgr.Instance.fairyInfo[i]["zem"];
			fairy_zem.text = "보석 " + num.ToString();
		}
	}
	/// <summary>
	/// Same layout as UISetFairyInfo: row i of petInfo goes into cell i of petShop_tr, with the
	/// script in child 2 and the price in child 1.
	/// </summary>
	public void UISetPetInfo()
	{
		string script;
		int num;
		for (int i = 0; i < DataMgr.Instance.petInfo.Count; i++)
		{
			script = (string)DataMgr.Instance.petInfo[i]["script"];
			Text pet_script = petShop_tr.GetChild(i).GetChild(2).gameObject.GetComponentInChildren<Text>();
			pet_script.text = script;
			Text pet_zem = petShop_tr.GetChild(i).GetChild(1).gameObject.GetComponentInChildren<Text>();
			num = (int)DataMgr.Instance.petInfo[i]["zem"];
			pet_zem.text = "보석 " + num.ToString();
		}
	}
	/// <summary>
	/// Shows the garden exp bar and the per-colour tree, grass and flower counts, plus each
	/// object's installed count against its lot.
	/// </summary>
	public void UISetGardenInfo()
	{
		int num = 0;

		// gardenInfo is indexed by garden_level itself, not level minus one, so the row for the
		// current level gives the exp target.
		int need_garden_exp = (int)DataMgr.Instance.gardenInfo[DataMgr.Instance.gamedata.garden_level]["needExp"];
		gardenInfo_Exp.text = DataMgr.Instance.gamedata.garden_exp.ToString() + " / " + need_garden_exp.ToString();
		// The float cast keeps the ratio fractional. For example, 30 exp out of 120 gives 0.25,
		// and the bar's x scale shrinks to a quarter. A target of 0 gives infinity or NaN rather
		// than an exception.
		float expRatio = ((float)DataMgr.Instance.gamedata.garden_exp / need_garden_exp);
		gardenInfo_ExpBar.localScale = new Vector3(expRatio, 1, 1);


		// trees....///////////////////////
		for (int i = 0; i < 5; i++)
		{
			// Cell order in each row is green, yellow, blue, red, rare. The switch maps index i to
			// the gardenMgr list for that colour, and the same order indexes treeLot, grassLot and
			// flowerLot.
			Text treeNum = gardenInfo_tree_tr.GetChild(i).GetChild(1).gameObject.GetComponentInChildren<Text>();
			switch (i)
			{
				case 0:
					num = DataMgr.Instance.gardenMgr.tree_green.Count;
					break;
				case 1:
					num = DataMgr.Instance.gardenMgr.tree_yellow.Count;
					break;
				case 2:
					num = DataMgr.Instance.gardenMgr.tree_blue.Count;
					break;
				case 3:
					num = DataMgr.Instance.gardenMgr.tree_red.Count;
					break;
				case 4:
					num = DataMgr.Instance.gardenMgr.tree_rare.Count;
					break;
			}
			// Shows the treeLot entry before the slash and the count of the matching gardenMgr
			// list after it.
			treeNum.text = DataMgr.Instance.gamedata.treeLot[i] + " / " + num;
		}
		// grass....///////////////////////
		for (int i = 0; i < 5; i++)
		{
			Text grassNum = gardenInfo_grass_tr.GetChild(i).GetChild(1).gameObject.GetComponentInChildren<Text>();
			switch (i)
			{
				case 0:
					num = DataMgr.Instance.gardenMgr.grass_green.Count;
					break;
				case 1:
					num = DataMgr.Instance.gardenMgr.grass_yellow.Count;
					break;
				case 2:
					num = DataMgr.Instance.gardenMgr.grass_blue.Count;
					break;
				case 3:
					num = DataMgr.Instance.gardenMgr.grass_red.Count;
					break;
				case 4:
					num = DataMgr.Instance.gardenMgr.grass_rare.Count;
					break;
			}
			grassNum.text = DataMgr.Instance.gamedata.grassLot[i] + " / " + num;
		}
		// flower....///////////////////////
		for (int i = 0; i < 5; i++)
		{
			Text flowerNum = gardenInfo_flower_tr.GetChild(i).GetChild(1).gameObject.GetComponentInChildren<Text>();
			switch (i)
			{
				case 0:
					num = DataMgr.Instance.gardenMgr.flower_green.Count;
					break;
				case 1:
					num = DataMgr.Instance.gardenMgr.flower_yellow.Count;
					break;
				case 2:
					num = DataMgr.Instance.gardenMgr.flower_blue.Count;
					break;
				case 3:
					num = DataMgr.Instance.gardenMgr.flower_red.Count;
					break;
				case 4:
					num = DataMgr.Instance.gardenMgr.flower_rare.Count;
					break;
			}
			flowerNum.text = DataMgr.Instance.gamedata.flowerLot[i] + " / " + num;
		}
		// obje....///////////////////////
		for (int i = 0; i < DataMgr.Instance.objeInfo.Count; i++)
		{
			Text objeNum = gardenInfo_obje_tr.GetChild(i).GetChild(1).gameObject.GetComponentInChildren<Text>();
			num = (int)DataMgr.Instance.objeInfo[i]["lot"];
			// Cell i must belong to object id i, because the installed count is found by matching
			// objeHList entries against i.
			int installed_num = CurrentObjeInstalled(i);
			objeNum.text = installed_num.ToString() + " / " + num.ToString();
		}
	}
	/// <summary>
	/// Fills the storage rows with the same tree, grass and flower counts as UISetGardenInfo, and
	/// rewrites the gardenInfo object rows, which have no storage row.
	/// </summary>
	public void UISetStorage()
	{
		int num = 0;

		// trees....///////////////////////
		for (int i = 0; i < 5; i++)
		{
			Text treeNum = storage_tree_tr.GetChild(i).GetChild(1).gameObject.GetComponentInChildren<Text>();
			switch (i)
			{
				case 0:
					num = DataMgr.Instance.gardenMgr.tree_green.Count;
					break;
				case 1:
					num = DataMgr.Instance.gardenMgr.tree_yellow.Count;
					break;
				case 2:
					num = DataMgr.Instance.gardenMgr.tree_blue.Count;
					break;
				case 3:
					num = DataMgr.Instance.gardenMgr.tree_red.Count;
					break;
				case 4:
					num = DataMgr.Instance.gardenMgr.tree_rare.Count;
					break;
			}
			treeNum.text = DataMgr.Instance.gamedata.treeLot[i] + " / " + num;
		}
		// grass....///////////////////////
		for (int i = 0; i < 5; i++)
		{
			Text grassNum = storage_grass_tr.GetChild(i).GetChild(1).gameObject.GetComponentInChildren<Text>();
			switch (i)
			{
				case 0:
					num = DataMgr.Instance.gardenMgr.grass_green.Count;
					break;
				case 1:
					num = DataMgr.Instance.gardenMgr.grass_yellow.Count;
					break;
				case 2:
					num = DataMgr.Instance.gardenMgr.grass_blue.Count;
					break;
				case 3:
					num = DataMgr.Instance.gardenMgr.grass_red.Count;
					break;
				case 4:
					num = DataMgr.Instance.gardenMgr.grass_rare.Count;
					break;
			}
			grassNum.text = DataMgr.Instance.gamedata.grassLot[i] + " / " + num;
		}
		// flower....///////////////////////
		for (int i = 0; i < 5; i++)
		{
			Text flowerNum = storage_flower_tr.GetChild(i).GetChild(1).gameObject.GetComponentInChildren<Text>();
			switch (i)
			{
				case 0:
					num = DataMgr.Instance.gardenMgr.flower_green.Count;
					break;
				case 1:
					num = DataMgr.Instance.gardenMgr.flower_yellow.Count;
					break;
				case 2:
					num = DataMgr.Instance.gardenMgr.flower_blue.Count;
					break;
				case 3:
					num = DataMgr.Instance.gardenMgr.flower_red.Count;
					break;
				case 4:
					num = DataMgr.Instance.gardenMgr.flower_rare.Count;
					break;
			}
			flowerNum.text = DataMgr.Instance.gamedata.flowerLot[i] + " / " + num;
		}
		// obje....///////////////////////
		for (int i = 0; i < DataMgr.Instance.objeInfo.Count; i++)
		{
			Text objeNum = gardenInfo_obje_tr.GetChild(i).GetChild(1).gameObject.GetComponentInChildren<Text>();
			num = (int)DataMgr.Instance.objeInfo[i]["lot"];
			int installed_num = CurrentObjeInstalled(i);
			objeNum.text = installed_num.ToString() + " / " + num.ToString();
		}
	}
	/// <summary>
	/// Walks shopInfo in fixed blocks: rows 0 to 4 go to the zem tab, 6 to 8 to gold, 9 to 11 to
	/// token, 12 to 19 to materials and 20 to 31 to objects. Row 5 is never read. The table needs
	/// at least 32 rows in this order.
	/// </summary>
	public void UISetShopInfo()
	{
		string content;
		int priceValue;
		
		for (int i = 0; i < 5; i++)
		{
			content = (string)DataMgr.Instance.shopInfo[i]["name"];
			Text cash_pack_1_name = shop_zemTr.GetChild(i).GetChild(2).gameObject.GetComponentInChildren<Text>();
			cash_pack_1_name.text = content;

			//패키지별 가격

			Text cash_pack_1 = shop_zemTr.GetChild(i).GetChild(1).gameObject.GetComponentInChildren<Text>();
			string price = (string)DataMgr.Instance.shopInfo[i]["price"];
			priceValue = (int)DataMgr.Instance.shopInfo[i]["price_value"];
			// Only the price types handled in each block's switch change the text. Any other value
			// in the table leaves the cell's previous text in place.
			switch (price)
			{
				case "ad":
					cash_pack_1.text = GlobalWord.Instance.word_WatchAds;
					break;
				case "cash":
					cash_pack_1.text = "$ " + priceValue.ToString();
					break;
			}

		}


		// index is the offset of the first row of each block, so cell i reads shopInfo[i + index].
		int index = 6;
		for (int i = 0; i < 3; i++)
		{
			content = (string)DataMgr.Instance.shopInfo[i + index]["name"];
			Text gold_pack_1_name = shop_goldTr.GetChild(i).GetChild(2).gameObject.GetComponentInChildren<Text>();
			gold_pack_1_name.text = content;
			Text gold_pack_1 = shop_goldTr.GetChild(i).GetChild(1).gameObject.GetComponentInChildren<Text>();
			string price = (string)DataMgr.Instance.shopInfo[i + index]["price"];
			priceValue = (int)DataMgr.Instance.shopInfo[i + index]["price_value"];
			switch (price)
			{
				case "ad":
					gold_pack_1.text = GlobalWord.Instance.word_WatchAds;
					break;
				case "zem":
					gold_pack_1.text = "보석 " + priceValue.ToString();
					break;
			}



		}


		// The token block is the only one that also accepts gold prices.
		index = 9;
		for (int i = 0; i < 3; i++)
		{
			content = (string)DataMgr.Instance.shopInfo[i + index]["name"];
			Text token_pack_1_name = shop_tokenTr.GetChild(i).GetChild(2).gameObject.GetComponentInChildren<Text>();
			token_pack_1_name.text = content;
			Text token_pack_1 = shop_tokenTr.GetChild(i).GetChild(1).gameObject.GetComponentInChildren<Text>();
			string price = (string)DataMgr.Instance.shopInfo[i + index]["price"];
			priceValue = (int)DataMgr.Instance.shopInfo[i + index]["price_value"];
			switch (price)
			{
				case "ad":
					token_pack_1.text = GlobalWord.Instance.word_WatchAds;
					break;
				case "zem":
					token_pack_1.text = "보석 " + priceValue.ToString();
					break;
				case "gold":
					token_pack_1.text = "골드 " + priceValue.ToString();
					break;
			}
		}





		// Material packs are sold only for zem or gold, so they have no ad case.
		index = 12;
		for (int i = 0; i < 8; i++)
		{
			content = (string)DataMgr.Instance.shopInfo[i + index]["name"];
			Text mate_pack_1_name = shop_materialRootTr.GetChild(i).GetChild(2).gameObject.GetComponentInChildren<Text>();
			mate_pack_1_name.text = content;
			Text mater_pack_1 = shop_materialRootTr.GetChild(i).GetChild(1).gameObject.GetComponentInChildren<Text>();// 원석
			string price = (string)DataMgr.Instance.shopInfo[i + index]["price"];
			priceValue = (int)DataMgr.Instance.shopInfo[i + index]["price_value"];
			switch (price)
			{
				case "zem":
					mater_pack_1.text = "보석 " + priceValue.ToString();
					break;
				case "gold":
					mater_pack_1.text = "골드 " + priceValue.ToString();
					break;
			}

		}

		
		// 오브제
		index = 20;
		for (int i = 0; i < 12; i++)
		{
			// get_value is the object id this shop row sells. The same id indexes objeInfo for the
			// total lot and is counted in objeHList for the installed number. The name gets an
			// "(installed/lot)" suffix.
			int getValue = (int)DataMgr.Instance.shopInfo[i + index]["get_value"];
			int totalLot = (int)DataMgr.Instance.objeInfo[getValue]["lot"];
			// Goes through the static Instance rather than this, which is the same object once
			// Awake has kept this copy.
			int num = Instance.CurrentObjeInstalled(getValue);
			content = (string)DataMgr.Instance.shopInfo[i + index]["name"] + "\n ( " + num.ToString() + "/" + totalLot.ToString() + " )";
			Text obje_pack_1_name = shop_objeRootTr.GetChild(i).GetChild(2).gameObject.GetComponentInChildren<Text>();
			obje_pack_1_name.text = content;
			Text mater_pack_1 = shop_objeRootTr.GetChild(i).GetChild(1).gameObject.GetComponentInChildren<Text>();
			string price = (string)DataMgr.Instance.shopInfo[i + index]["price"];
			priceValue = (int)DataMgr.Instance.shopInfo[i + index]["price_value"];
			switch (price)
			{
				case "zem":
					mater_pack_1.text = "보석 " + priceValue.ToString();
					break;
				case "gold":
					mater_pack_1.text = "골드 " + priceValue.ToString();
					break;
			}

		}

	}

   

    /// <summary>
    /// Counts how many entries of objeHList equal objeID by a linear scan. Duplicates each count,
    /// and an id that is absent gives 0. For example, [2, 5, 2] with id 2 returns 2.
    /// </summary>
    public int CurrentObjeInstalled(int objeID)
	{
		int num = 0;
		for (var i = 0; i < DataMgr.Instance.gamedata.objeHList.Count; i++)
		{
			if (DataMgr.Instance.gamedata.objeHList[i] == objeID)
			{
				num++;
			}
		}
		
		return num;
	}




	/// <summary>
	/// Widens a HorizontalLayoutGroup container so five cells fill the visible width and any extra
	/// cells extend past it. The transform must carry both a RectTransform and a
	/// HorizontalLayoutGroup.
	/// </summary>
	void SetLayoutSize(Transform tr)
	{
		int child_number = tr.childCount;
		int horizontalView = 5;  // 뷰에서 보여줄 갯수

		// rect.width already includes any sizeDelta set earlier, so calling this again on a
		// widened container starts from the wider width.
		float horizontalVIewSize =  tr.gameObject.GetComponent<RectTransform>().rect.width; // 레이아웃의 전체 사이즈 할당하기
		float myWidth = tr.gameObject.GetComponent<RectTransform>().rect.width;  // 레이아웃의 전체 사이즈
		HorizontalLayoutGroup hLayout = tr.gameObject.GetComponent<HorizontalLayoutGroup>(); // hLayout component consideration
		// padding.left is counted for both sides. For example, width 1000, spacing 10 and padding
		// 20 give (1000 - 40 - 40) / 5 = 184.
		float cellWidth = (horizontalVIewSize - (hLayout.spacing * (horizontalView - 1)) - (hLayout.padding.left * 2)) / horizontalView;   // 보여지는 사이즈에서 해당 객체의 하나의 사이즈를 구한다.
		// With five or fewer children the container keeps exactly its anchored size, because
		// sizeDelta is reset to zero.
		if (child_number <= horizontalView)
		{
			// 오브제 갯수만큼으로 ?scalsX 셋팅
			float scalsX = (cellWidth * (child_number - horizontalView) + (hLayout.spacing * (child_number - 1)) + (hLayout.padding.left * 2));
			tr.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0);
		}
		else
		{
			// 보여질 항목과 달라진 객체수만큼 스케일 x 셋팅
			float scalsX = (cellWidth * (child_number - horizontalView) + (hLayout.spacing * (child_number - 1)) + (hLayout.padding.left * 2));
			// Extra width for more than five children. With 8 children and the numbers above: 184
			// * 3 + 10 * 7 + 20 * 2 = 662.
			tr.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(scalsX, 0);
		}

	}
	/// <summary>
	/// Total garden objects minus the number of objeHList entries. Repeated ids each subtract one.
	/// </summary>
	int LeftObjesInShop()
	{
		int leftCount = DataMgr.Instance.gardenObjeInfo.Count;  // 원레 가지고 있는 개수
		leftCount -= DataMgr.Instance.gamedata.objeHList.Count; // 구입한 개수만큼 삭감

		return leftCount;
	}
	/// <summary>
	/// Each objeHList entry is an object id, and cell i of shop_objeRootTr sells object i, so the
	/// bought object's cell is hidden. Repeated ids just hide the same cell again. An id past the
	/// child count throws. Start fills the cells first, as a hidden cell's texts cannot be found.
	/// </summary>
	public void DisableSelledObjeInShop()
	{
		for (int i = 0; i < DataMgr.Instance.gamedata.objeHList.Count; i++)
		{
			shop_objeRootTr.GetChild(DataMgr.Instance.gamedata.objeHList[i]).gameObject.SetActive(false);
		}
	}




	/// <summary>
	/// Shows every cached battle panel and hides every main, garden and popup panel. Only the
	/// cached top-level children are switched, and gameCoinSet is left as it was.
	/// </summary>
	public void UISET_BattleGame()
	{
		for (int i = 0; i < UISet_MainMenu.Length; i++)
		{
			UISet_MainMenu[i].SetActive(false);
		}
		for (int i = 0; i < UISet_Battle.Length; i++)
		{
			UISet_Battle[i].SetActive(true);
		}
		for (int i = 0; i < UISet_Garden.Length; i++)
		{
			UISet_Garden[i].SetActive(false);
		}
		for (int i = 0; i < UISet_PopUP.Length; i++)
		{
			UISet_PopUP[i].SetActive(false);
		}

	}
	/// <summary>
	/// Shows the main menu panels and hides the battle, garden and popup panels.
	/// </summary>
	public void UISET_MainMenu()
	{
		for (int i = 0; i < UISet_MainMenu.Length; i++)
		{
			UISet_MainMenu[i].SetActive(true);
		}
		for (int i = 0; i < UISet_Battle.Length; i++)
		{
			UISet_Battle[i].SetActive(false);
		}
		for (int i = 0; i < UISet_Garden.Length; i++)
		{
			UISet_Garden[i].SetActive(false);
		}
		for (int i = 0; i < UISet_PopUP.Length; i++)
		{
			UISet_PopUP[i].SetActive(false);
		}
	}
	/// <summary>
	/// Shows the garden panels, hides the other three sets and then turns on gameCoinSet.
	/// </summary>
	public void UISET_GardenMode()
	{
		for (int i = 0; i < UISet_MainMenu.Length; i++)
		{
			UISet_MainMenu[i].SetActive(false);
		}
		for (int i = 0; i < UISet_Battle.Length; i++)
		{
			UISet_Battle[i].SetActive(false);
		}
		for (int i = 0; i < UISet_Garden.Length; i++)
		{
			UISet_Garden[i].SetActive(true);
		}
		for (int i = 0; i < UISet_PopUP.Length; i++)
		{
			UISet_PopUP[i].SetActive(false);
		}
		gameCoinSet.SetActive(true);

	}

	///  START EFFECT // 게임 시작하기 전 효과... 게임 시작///////////////////////////
	public void StageStartEffect()
	{
		// Hides the fader to start a stage, and StageEndEffect shows it again. Both take effect at
		// once because FadeIn and FadeOUT only toggle activity.
		FadeOUT(fader);
	}
	public void StageEndEffect()
	{
		FadeIn(fader);
	}

	////////////////////////////////////////////////////////////////////////////////////////////FADE   IN / OUT   ================================
	public void FadeIn(GameObject obj)
	{
		// FadeIn activates the object and FadeOUT deactivates it, with no tween or timing
		// involved.
		obj.SetActive(true);
	}
	public void FadeOUT(GameObject obj)
	{
		obj.SetActive(false);
	}
	void DisableOBJ()
	{
		temp.SetActive(false);
	}

	/// <summary>
	/// Removes the stored curruntLanguage preference and loads the maintitle scene. This object
	/// survives the load through DontDestroyOnLoad.
	/// </summary>
	public void Initialize_saveData()
	{
		PlayerPrefs.DeleteKey("curruntLanguage");
		SceneManager.LoadScene("maintitle");
	}

	/// <summary>
	/// The garden state goes through FadeOUT and every other state calls SetActive(false), so both
	/// paths currently leave the panel inactive.
	/// </summary>
	public void CloseUI(GameObject UI)
	{
		if (DataMgr.Instance.currentState == DataMgr.State.garden)
		{
			FadeOUT(UI);
		}
		else
		{
			UI.SetActive(false);
		}

		
	}
	public void ConfirmQuitGame()
	{
		Application.Quit();
	}
	/// <summary>
	/// Both LoadScene and ReturnMainTile hand scene changes to SceneMgr.Instance, so this class
	/// never chooses the next scene itself.
	/// </summary>
	public void LoadScene()
	{
		SceneMgr.Instance.LoadScene();
	}
	public void ReturnMainTile()
	{
		SceneMgr.Instance.LoadScene_mainTitle();
	}

	///// Pause ////////////////////////
	void Update()
	{
		// Escape, which Unity also reports for the Android back button, toggles pause through
		// OnPause.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			OnPause();
		}
	}

	/// <summary>
	/// Each paused state returns to its base state on the next call, so repeated Escape presses
	/// alternate between the two. States not listed, such as selectChapter or ready2battle, are
	/// left unchanged.
	/// </summary>
	public void OnPause()
	{
		switch(DataMgr.Instance.currentState)
		{
			case DataMgr.State.battle:
				DataMgr.Instance.currentState = DataMgr.State.battle_pause;
				// A timeScale of 0 stops time-scaled updates and physics until the matching resume
				// sets it back to 1.
				Time.timeScale = 0;
			break;
			case DataMgr.State.battle_pause:
				DataMgr.Instance.currentState = DataMgr.State.battle;
				Time.timeScale = 1;
				break;
			// The garden pause only shows pause_in_town and keeps time running.
			case DataMgr.State.garden:
				DataMgr.Instance.currentState = DataMgr.State.garden_pause;
				pause_in_town.SetActive(true);
				break;
			case DataMgr.State.garden_pause:
				DataMgr.Instance.currentState = DataMgr.State.garden;
				pause_in_town.SetActive(false);
				break;
			// From the title, the first press opens the quit question and the second hides it.
			case DataMgr.State.title:
				AskQuitPanel.SetActive(true);
				DataMgr.Instance.currentState = DataMgr.State.title_pause;
				break;
			case DataMgr.State.title_pause:
				FadeOUT(AskQuitPanel);
				DataMgr.Instance.currentState = DataMgr.State.title;
				break;
		}
	}
	/// <summary>
	/// Continues a saved game through the same SceneMgr load that LoadScene uses.
	/// </summary>
	public void ContinueGame()
	{
		SceneMgr.Instance.LoadScene();

	}
	public void CheckEvent()
	{
	}




	public void PopUPNotice00(string str)
	{
		notice_00_txt.text = str;
		notice_00.SetActive(true);
	}
	public void PopUPNotice01(string str)
	{
		notice_01_txt.text = str;
		notice_01.SetActive(true);
	}
	/// <summary>
	/// Sets battle_pause without touching timeScale, then asks through notice 01. Click_Notice01_OK
	/// reads that state to decide whether to load the scene.
	/// </summary>
	public void Pause_in_Battle()
	{
		
		DataMgr.Instance.currentState = DataMgr.State.battle_pause;
		PopUPNotice01("전투를 그만두고 정원으로 돌아간다");
	}
	public void SelectChapter()
	{
		
		DataMgr.Instance.currentState = DataMgr.State.selectChapter;
	}

	/// <summary>
	/// Sets ready2battle before showing the prompt, so the OK click knows it is confirming a battle
	/// start.
	/// </summary>
	public void ReadyToBattle()
	{
		DataMgr.Instance.currentState = DataMgr.State.ready2battle;
		PopUPNotice01("전투를 시작할까");
	}



	public void ProductNature(int index)
	{
	}

	/// <summary>
	/// For both battle_pause and ready2battle, OK loads the next scene through SceneMgr. In any
	/// other state the click does nothing.
	/// </summary>
	public void Click_Notice01_OK()
	{
		switch (DataMgr.Instance.currentState)
		{
			case DataMgr.State.battle_pause:
				LoadScene();

				break;
			case DataMgr.State.ready2battle:
				LoadScene();
				break;
		}

		
	}

	/// <summary>
	/// Starts a battle straight away through DataMgr's battleMgr, without changing currentState.
	/// </summary>
	public void BattleTest()
	{
		DataMgr.Instance.battleMgr.Battle();
		
	}
    public void PlaySound( int index)
    {
    }

    public void QuitGame()
	{
		Application.Quit();
	}




	public void ShowDebugInfo()
	{

	}

	/////  코인/////////////////////////////////////
	
	public void ShowCoin(int gld,int tken, int zm)
	{
		// The arguments are deltas added to the saved totals before the texts refresh, so negative
		// values spend currency. Start calls it with zeros only to redraw.
		DataMgr.Instance.gamedata.gold += gld;
		DataMgr.Instance.gamedata.token += tken;
		DataMgr.Instance.gamedata.zem += zm;
		
		gold.text = DataMgr.Instance.gamedata.gold.ToString();
		token.text = DataMgr.Instance.gamedata.token.ToString();
		gem.text = DataMgr.Instance.gamedata.zem.ToString();

	}

    public void ForDebug(string str)
	{

		debug_0.text = str;

	}

    /// <summary>
    /// Copies each productInven count into its matching text. Nothing in the inventory changes.
    /// </summary>
    public void ShowMaterial()
    {
        product_green.text = DataMgr.Instance.gamedata.productInven.green.ToString();
        product_blue.text = DataMgr.Instance.gamedata.productInven.blue.ToString();
        product_yellow.text = DataMgr.Instance.gamedata.productInven.yellow.ToString();
        product_red.text = DataMgr.Instance.gamedata.productInven.red.ToString();
        product_tree_seed.text = DataMgr.Instance.gamedata.productInven.tree_seed.ToString();
        product_grass_seed.text = DataMgr.Instance.gamedata.productInven.grass_seed.ToString();
        product_flower_seed.text = DataMgr.Instance.gamedata.productInven.flower_seed.ToString();
        product_rainbow.text = DataMgr.Instance.gamedata.productInven.rainbow.ToString();

    }

	/// <summary>
	/// Forwards to the gardenMgr instance held by DataMgr, so a UI button can start production.
	/// </summary>
	public void StartProduction()
	{
		DataMgr.Instance.gardenMgr.StartProduction();
	}

}
