/*
 * Keeps one persistent manager that loads the game's CSV tables into lists of row dictionaries,
 * holds the player's progress in the serializable Gamedata struct and stores that struct as JSON
 * in gamedata.dat under the persistent data path. Awake runs the steps in a fixed order.
 * Initialize reads tables and sprites and allocates the lot arrays, and ResetData fills defaults.
 * CheckSaveData detects a first launch through a PlayerPrefs key and writes a fresh save, and
 * LoadData then overwrites the defaults from the file. Other scripts reach the data through the
 * static Instance, and the save is rewritten on quit.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class DataMgr : MonoBehaviour
{
    /// <summary>
    /// Set by the first DataMgr to run Awake; any later copy destroys its own GameObject, so this
    /// keeps pointing at the one that survived.
    /// </summary>
    public static DataMgr Instance = null;

    // Text Data
    public List<Dictionary<string, object>> text_data;

    // 게임 정보 
    // game infomation 
    public List<Dictionary<string, object>> fairyInfo;
    public List<Dictionary<string, object>> flowerInfo;
    public List<Dictionary<string, object>> grassInfo;
    public List<Dictionary<string, object>> heartmonInfo;
    public List<Dictionary<string, object>> nunna_costumeInfo;
    public List<Dictionary<string, object>> petInfo;
    public List<Dictionary<string, object>> poom_coustumeInfo;
    public List<Dictionary<string, object>> skillInfo;
    public List<Dictionary<string, object>> stageInfo;
    public List<Dictionary<string, object>> textData;
    public List<Dictionary<string, object>> treeInfo;
    public List<Dictionary<string, object>> poomInfo;
    public List<Dictionary<string, object>> gardenInfo;
    public List<Dictionary<string, object>> gardenObjeInfo;
    public List<Dictionary<string, object>> objeInfo;
    public List<Dictionary<string, object>> shopInfo;
    /// <summary>
    /// new State() yields the enum's zero value, so the manager starts in title.
    /// </summary>
    public State currentState = new State();

    public enum State
    {
        title,
        title_pause,
        garden,
        garden_pause,
        battle,
        battle_pause,
        ready2battle,
        selectChapter
    }

    public BattleMgr battleMgr;
    public GardenMgr gardenMgr;
    public BattleReadyMgr battleReadyMgr;
    /// <summary>
    /// Gamedata is a struct, so editing a local copy of it leaves this field unchanged; change
    /// members through the field itself, as ResetData and LoadData do.
    /// </summary>
    public Gamedata gamedata = new Gamedata();

    [System.Serializable]
    public struct Gamedata
    {
        // account infomation
        public int nuna_index;
        public int gold;
        public int token;
        public int zem;

        public int poom_level;
        public int poom_hpLV;
        public int poom_healLV;
        public int poom_defenceLV;
        public int poom_skillCountLV;

        public int poom_healSkillLevel;
        public int poom_defenceSkillLevel;
        public int poom_magicSkillLevel;

        public int poom_acc;
        public int poom_back;
        public int poom_hand;

        public int garden_level;
        public int garden_exp;

        public List<int> skills_I_have;
        public List<int> objeHList;

        public int[] treeLot;
        public int[] grassLot;
        public int[] flowerLot;
        public int[] objeLot;

        public List<int> pet;
        public List<int> fairy;

        public int weather;

        /// <summary>
        /// Equipped skill ids; ResetData gives five slots, with the last two holding the empty
        /// marker.
        /// </summary>
        public List<int> skillSet;
        public List<int> petSet;

        public int battle_count;
        public int battle_win;
        public int battle_lose;

        public int currentOpenedStage;
        public ProcuctInven productInven;
        /// <summary>
        /// One entry per stageInfo row, built by ResetData; 0 means the stage is not yet cleared.
        /// </summary>
        public List<int> isClearStage;
    };

    [System.Serializable]
    public struct ProcuctInven
    {
        public int green;
        public int blue;
        public int yellow;
        public int red;
        public int rainbow;

        public int tree_seed;
        public int grass_seed;
        public int flower_seed;
    }



    [Header("[ REAL TIME  DATA ]")]
    public int selectedPetIndex;
    public int selectedSkillIndex;

    public DragItemType currentDragItemType;
    public ColorType currentSelecteColor;

    public List<int> current_have_card;      // 카드덱 ( 배틀 )                                            
    public int current_combo_count = 5;      // 코인 콤보 ( 5 )
    public int current_selected_stageIndex;  // 현재 선택된 스테이지 인덱스

    public float skillCellsize;
    /// <summary>
    /// Static, so one value is shared by every instance, and Unity's serializer neither saves it
    /// nor shows it in the Inspector.
    /// </summary>
    public static int max_showCard = 5;      // 보여지는 카드 수
    public static int cost = 5;              // 카드 재생성 비용
    public static int maxRare = 5;           // 최대 카드 레어

    public int objeTypeCount;                // 조각 곡류의 개수

    public int currentSelecteShopItem_Index; //상점에서 선택한 아이템인덱스.
    public int currentSelecteStageIndex;     //보스전 스테이지에서 선택한 스테이지인덱스.

    [Header("[ ETC]")]
    public string currentLanguage;
    [Header("[SPRITE]")]
    public Sprite[] iconSpr;
    public Sprite[] cardSpr;

    public static int[] treeStatic = { 43, 5, 2, 4, 6 };
    public static int[] grassStatic = { 9, 5, 8, 11, 1 };
    public static int[] flowerStatic = { 24, 14, 38, 26, 71 };

    // Resolution
    public float font_size_ratioX = 0;
    public float font_size_ratioY = 0;
    public int screenX = 0;

    private void Awake()
    {
        // A second DataMgr removes itself, so Initialize, ResetData and LoadData run only once per
        // session.
        if (Instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            Instance = this;
            // Keeps the manager and its loaded data alive across scene loads.
            DontDestroyOnLoad(gameObject);

            // csv를 read한다.
            Initialize();

            // Must follow Initialize, because it writes into the lot arrays allocated there and
            // counts stageInfo rows to build isClearStage.
            ResetData();
            CheckSaveData();
            // Runs last so values read from the file replace the defaults; an empty or new file
            // leaves the defaults in place.
            LoadData();

            screenX = Screen.width;
            int num_screenY = Screen.height;

            // Float division gives the width relative to a 1920-pixel reference, e.g. a width of
            // 1280 gives about 0.667; dividing by the int 1920 would truncate every width below
            // 1920 to 0.
            font_size_ratioX = screenX / 1920f ;

            Debug.Log("screen :" + screenX + " : " + num_screenY + " , ratio X = " + font_size_ratioX);


        }
    }

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// Reads each table by resource name, with the shop table coming from shopItem. It also loads
    /// every sprite under two Resources folders and allocates the three five-slot lot arrays that
    /// ResetData and LoadData later use.
    /// </summary>
    void Initialize()
    {
        fairyInfo = CSVParser.Read("fairyInfo");
        flowerInfo = CSVParser.Read("flowerInfo");
        grassInfo = CSVParser.Read("grassInfo");
        heartmonInfo = CSVParser.Read("heartmonInfo");
        nunna_costumeInfo = CSVParser.Read("nunna_costumeInfo");
        petInfo = CSVParser.Read("petInfo");
        poom_coustumeInfo = CSVParser.Read("poom_coustumeInfo");
        skillInfo = CSVParser.Read("skillInfo");
        stageInfo = CSVParser.Read("stageInfo");
        textData = CSVParser.Read("textData");
        treeInfo = CSVParser.Read("treeInfo");
        poomInfo = CSVParser.Read("poomInfo");
        gardenInfo = CSVParser.Read("gardenInfo");
        gardenObjeInfo = CSVParser.Read("gardenObjeInfo");
        objeInfo = CSVParser.Read("objeInfo");
        shopInfo = CSVParser.Read("shopItem");

        iconSpr = Resources.LoadAll<Sprite>("sprite/Iconz");
        cardSpr = Resources.LoadAll<Sprite>("sprite/card");

        gamedata.treeLot = new int[5] { 0, 0, 0, 0, 0 };
        gamedata.grassLot = new int[5] { 0, 0, 0, 0, 0 };
        gamedata.flowerLot = new int[5] { 0, 0, 0, 0, 0 };

        // Row count of objeInfo, e.g. a table with eight rows gives 8.
        objeTypeCount = objeInfo.Count;
    }

    /// <summary>
    /// The stored language key doubles as a first-launch marker. When it is missing, the system
    /// language name (such as English) is saved, defaults are reset and a save file is written
    /// before LoadData reads it.
    /// </summary>
    void CheckSaveData()
    {
        if (!PlayerPrefs.HasKey("curruntLanguage"))
        {
            currentLanguage = Application.systemLanguage.ToString();
            PlayerPrefs.SetString("curruntLanguage", currentLanguage);

            ResetData();

            SaveData();
        }
        else
        {
            currentLanguage = PlayerPrefs.GetString("curruntLanguage");
        }
    }

    /// <summary>
    /// Restores starting values: 10000 of each currency, level 1 for the character stats and the
    /// garden, one pet and three owned skills. Lists are cleared before refilling, so repeated
    /// calls do not stack entries.
    /// </summary>
    public void ResetData()
    {
        // Reset User Data.
        gamedata.nuna_index = 0;
        gamedata.gold = 10000;
        gamedata.token = 10000;
        gamedata.zem = 10000;

        gamedata.poom_level = 1;
        gamedata.poom_hpLV = 1;
        gamedata.poom_defenceLV = 1;
        gamedata.poom_healLV = 1;
        gamedata.poom_skillCountLV = 1;
        gamedata.poom_healSkillLevel = 1;
        gamedata.poom_defenceSkillLevel = 1;
        gamedata.poom_magicSkillLevel = 1;

        gamedata.poom_acc = 0;
        gamedata.poom_back = 0;
        gamedata.poom_hand = 0;
        gamedata.garden_level = 1;
        gamedata.garden_exp = 0;

        gamedata.objeHList.Clear();

        // Five iterations match the five-element lot arrays from Initialize; a longer loop would
        // run past their ends.
        for (int i = 0; i < 5; i++)
        {
            gamedata.treeLot[i] = 0;
            gamedata.grassLot[i] = 0;
            gamedata.flowerLot[i] = 0;
        }

        gamedata.pet.Clear();
        gamedata.pet.Add(0);

        gamedata.weather = 0;

        gamedata.skills_I_have.Clear();
        gamedata.skills_I_have.Add(0);
        gamedata.skills_I_have.Add(1);
        gamedata.skills_I_have.Add(13);//r01

        gamedata.skillSet.Clear();
        gamedata.skillSet.Add(0);
        gamedata.skillSet.Add(1);
        gamedata.skillSet.Add(13);//r01
        gamedata.skillSet.Add(255); //스킬이 비어있으면 255.
        gamedata.skillSet.Add(255);

        gamedata.battle_count = 0;
        gamedata.battle_win = 0;
        gamedata.battle_lose = 0;

        gamedata.currentOpenedStage = 4; //바로 보스 스테이지가 열림.

        gamedata.productInven.green = 0;
        gamedata.productInven.blue = 0;
        gamedata.productInven.yellow = 0;
        gamedata.productInven.red = 0;
        gamedata.productInven.rainbow = 0;
        gamedata.productInven.tree_seed = 0;
        gamedata.productInven.grass_seed = 0;
        gamedata.productInven.flower_seed = 0;

        gamedata.isClearStage.Clear();
        // Reads stageInfo through Instance, which Awake sets before this runs; e.g. twelve stage
        // rows yield twelve zeros.
        for (int sIndex = 0; sIndex < Instance.stageInfo.Count; sIndex++)
        {
            gamedata.isClearStage.Add(0); //아직 클리어하지 못함.
        }

        Debug.Log("reset data ok ; ");
    }

    /// <summary>
    /// File.Create replaces any existing save, then the whole struct is written as one JSON string.
    /// </summary>
    void SaveData()
    {
        FileStream file = File.Create(Application.persistentDataPath + "/gamedata.dat");
        StreamWriter writer = new StreamWriter(file);
        writer.Write(JsonUtility.ToJson(gamedata));
        // The writer buffers text, so it is flushed before the stream is closed; closing only the
        // FileStream would otherwise drop the unflushed JSON.
        writer.Flush();
        file.Close();
        Debug.Log("save game data ok ");
    }

    void LoadData()
    {
        // OpenOrCreate makes an empty file when none exists, so a missing save reads as length
        // zero and the defaults stay.
        FileStream file = File.Open(Application.persistentDataPath + "/gamedata.dat", FileMode.OpenOrCreate);

        if (file != null && file.Length > 0)
        {
            StreamReader reader = new StreamReader(file);
            // JsonUtility fills a fresh Gamedata from the whole file, and its fields are then
            // copied one by one into the live struct.
            Gamedata data = JsonUtility.FromJson<Gamedata>(reader.ReadToEnd());

            gamedata.nuna_index = data.nuna_index;
            gamedata.gold = data.gold;
            gamedata.token = data.token;
            gamedata.zem = data.zem;

            gamedata.poom_level = data.poom_level;
            gamedata.poom_hpLV = data.poom_hpLV;
            gamedata.poom_healLV = data.poom_healLV;
            gamedata.poom_defenceLV = data.poom_defenceLV;
            gamedata.poom_skillCountLV = data.poom_skillCountLV;
            gamedata.poom_healSkillLevel = data.poom_healSkillLevel;
            gamedata.poom_defenceSkillLevel = data.poom_defenceSkillLevel;
            gamedata.poom_magicSkillLevel = data.poom_magicSkillLevel;

            gamedata.poom_acc = data.poom_acc;
            gamedata.poom_back = data.poom_back;
            gamedata.poom_hand = data.poom_hand;

            gamedata.garden_level = data.garden_level;
            gamedata.garden_exp = data.garden_exp;

            // Lists and arrays are taken by reference from the parsed data and replace the objects
            // that ResetData filled.
            gamedata.objeHList = data.objeHList;
            gamedata.treeLot = data.treeLot;
            gamedata.grassLot = data.grassLot;
            gamedata.flowerLot = data.flowerLot;

            gamedata.pet = data.pet;
            gamedata.fairy = data.fairy;

            gamedata.weather = data.weather;

            gamedata.battle_count = data.battle_count;
            gamedata.battle_win = data.battle_win;
            gamedata.battle_lose = data.battle_lose;

            gamedata.skills_I_have = data.skills_I_have;
            gamedata.skillSet = data.skillSet;
            gamedata.petSet = data.petSet;

            gamedata.currentOpenedStage = data.currentOpenedStage;
            gamedata.isClearStage = data.isClearStage;

            gamedata.productInven.green = data.productInven.green;
            gamedata.productInven.blue = data.productInven.blue;
            gamedata.productInven.yellow = data.productInven.yellow;
            gamedata.productInven.red = data.productInven.red;
            gamedata.productInven.rainbow = data.productInven.rainbow;
            gamedata.productInven.tree_seed = data.productInven.tree_seed;
            gamedata.productInven.grass_seed = data.productInven.grass_seed;
            gamedata.productInven.flower_seed = data.productInven.flower_seed;
        }

        file.Close();
        Debug.Log("load game data ok ");
    }

    // Progress is written when the app quits, so the next run's LoadData reads it back.
    void OnApplicationQuit()
    {
        SaveData();
    }
}
