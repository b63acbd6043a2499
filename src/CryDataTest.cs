using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The idle game's singleton: tear and gem totals, the big number units ("", "A" … "Z", "AA" …,
/// each 1000 times the one before) and the managers the other scripts reach through it.
/// </summary>
public class CryDataTest : MonoBehaviour
{
    public static CryDataTest Instance;

    // 값이 이보다 크면 한 단위 위로 올립니다.
    public const long MaxNumberInDegree = 1000000;

    public long tearSum;
    public string tearSumDegree = "";
    public long tearPoint = 1; // 탭 한번의 눈물
    public string tearPointDegree = "";
    public int tearLevel = 1;
    public int gardenLevel = 1;
    public int totalGem;
    public int greenHeart;
    public int tapCountForMission;
    public int healingLetterCountForMission;

    public TearGenerator tearGenerator;
    public Vector3 tearVector { get { return tearGenerator.tearVector; } }
    public float randomRot { get { return tearGenerator.randomRot; } }

    public GameObject purchasePopup;
    public TextMeshProUGUI tearSumText;
    public TextMeshProUGUI tearPointText;
    public TextMeshProUGUI totalGemText;
    public TextMeshProUGUI greenHeartText;
    public GameObject risingText;
    public Canvas canvas;

    public SkillManager skillManager;
    public ElfManager elfManager;
    public NoonaManager noonaManager;
    public GardenManager gardenManager;
    public FlowerManager flowerManager;
    public SoundManager soundEffectManager;
    public WordManager wordManager;
    public DataManager dataManager;

    void Awake()
    {
        Instance = this;
    }

    // 게임 화면을 탭하면 탭 한번의 눈물을 더하고 탭 미션과 피버 게이지를 채웁니다.
    // UI나 콜라이더(황금꽃) 위의 탭은 그쪽이 받습니다. The tap scene holds this object only for its
    // tears (no DataManager there): its GameManager takes the taps.
    void Update()
    {
        for (int i = 0; dataManager != null && i < Input.touchCount; i++)
        {
            if (EventSystem.current.IsPointerOverGameObject(Input.GetTouch(i).fingerId))
            {
                return;
            }
            Touch touch = Input.GetTouch(i);
            if (touch.phase == TouchPhase.Began)
            {
                RaycastHit hit;
                if (Physics.Raycast(Camera.main.ScreenPointToRay(touch.position), out hit))
                {
                    return;
                }
                Util.AddBonusTearToTearSum(tearPointDegree, tearPoint);
                DisplayTearSum();
                tapCountForMission++;
                Fever fever = (Fever)skillManager.skills[0];
                fever.tabSum++;
                dataManager.skillDataManager.UpdateFeverGague(fever);
                break;
            }
        }
    }

    // 1500, "" -> "1.50A" : 1000 이상은 다음 단위로 보여주기만 합니다.
    public string FakeDisplay(int value, string degree)
    {
        if (value < 1000)
        {
            return value + degree;
        }
        return (value / 1000f).ToString("N2") + IntToLetters(TextToNumber(degree) + 1);
    }

    public void DecideDegreeForHighNumber(ref long value, ref string degree)
    {
        if (value >= MaxNumberInDegree)
        {
            value /= 1000;
            degree = IntToLetters(TextToNumber(degree) + 1);
        }
    }

    // 0 -> "", 1 -> "A", 26 -> "Z", 27 -> "AA"
    public string IntToLetters(int value)
    {
        string result = "";
        while (value > 0)
        {
            value--;
            result = (char)('A' + value % 26) + result;
            value /= 26;
        }
        return result;
    }

    public int TextToNumber(string text)
    {
        int result = 0;
        if (text == null)
        {
            return result;
        }
        foreach (char c in text)
        {
            result = result * 26 + (c - 'A' + 1);
        }
        return result;
    }

    public void DisplayAllInfo()
    {
        DisplayTearSum();
        DisplayTotalGem();
        tearPointText.text = FakeDisplay((int)tearPoint, tearPointDegree);
        greenHeartText.text = greenHeart.ToString();
    }

    public void DisplayTearSum()
    {
        tearSumText.text = FakeDisplay((int)tearSum, tearSumDegree);
    }

    public void DisplayTotalGem()
    {
        totalGemText.text = FakeDisplay(totalGem, "");
    }

    // 황금꽃: point 번 탭한 만큼의 눈물을 더하고 꽃 위에 띄웁니다.
    public void AddFlowerPoint(GameObject flower, int point)
    {
        long amount = tearPoint * point;
        Util.AddBonusTearToTearSum(tearPointDegree, amount);
        DisplayTearSum();

        GameObject newRisingText = Instantiate(risingText, new Vector2(0, 0), Quaternion.identity);
        newRisingText.GetComponent<TextMeshProUGUI>().text = "+" + FakeDisplay((int)amount, tearPointDegree);
        newRisingText.GetComponent<RectTransform>().SetParent(canvas.transform, false);
        newRisingText.GetComponent<RectTransform>().position = Camera.main.WorldToScreenPoint(flower.transform.position);
    }

    public void CheckTheMissionAndSetMissionIconOn(int index)
    {
        MissionManager missionManager = dataManager.missionDataManager.missionManager;
        missionManager.CheckTheMission(missionManager.missionList[index], index);
    }

    public void ControlSave()
    {
        dataManager.SaveAllData();
    }

    // 게임을 떠날 때도 저장합니다 (탭 씬에는 저장할 방치형 게임이 없습니다).
    void OnApplicationQuit()
    {
        if (dataManager != null)
        {
            ControlSave();
        }
    }
}
