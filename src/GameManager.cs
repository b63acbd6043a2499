/*
 * Runs the tap-to-cry loop. A touch that is not over UI or a clickable object adds tearPoint to
 * tearPointSum, spawns floating text and tears, and shows the sad face for a timed period. After
 * each change to the sum, the bar, the sum label and the level-up indicators are refreshed, so the
 * buttons match what the player can afford. Level-ups spend from the same sum and raise later
 * costs. Tear level 10 unlocks the elf, whose coroutine adds elfPoint each second, and tear level
 * 10 with elf level 5 unlocks the tree.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using Random = UnityEngine.Random;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public GameObject girlSadFace;
    public GameObject risingText;
    public GameObject risingTextPosition;
    public GameObject canvas;
    public GameObject pointBar;
    public GameObject sadFace;
    public GameObject LeftTear;
    public GameObject RightTear;
    public GameObject elf;
    public GameObject tree;
    public GameObject tearGenerator;
    public GameObject heartGenerator;

    public GameObject tearSumPointText; // 총 눈물 포인트 
    public GameObject tearPointText;
    public GameObject elfPointText;
    public GameObject somePointText;

    public GameObject tearButtonNew;
    public GameObject elfButtonNew;
    public GameObject treeButtonNew;
    public GameObject diaButtonNew;
    public GameObject bookButtonNew;

    // 눈물 레벨업을 위한 변수들
    public GameObject tearPointTextInItem;
    public GameObject tearLevelTextInItem;
    public GameObject nextTearPointUpTextInItem;
    public GameObject tearCostForLevelUpTextInItem;
    public GameObject tearLevelUpButton;

    // 요정 레벨업을 위한 변수들
    public GameObject elfPointTextInItem;
    public GameObject elfLevelTextInItem;
    public GameObject nextElfPointUpTextInItem;
    public GameObject elfCostForLevelUpTextInItem;
    public GameObject elfLevelUpButton;
    public GameObject elfBornButton;
    public GameObject elfLockedButton;

    // 나무 레벨업을 위한 변수들
    public GameObject treeLevelUpButton;
    public GameObject treeBornButton;
    public GameObject treeLockedButton;


    // 눈물 스킬창
    public GameObject tearSkillWindow;

    // 요정 스킬창
    public GameObject elfSkillWindow;

    public Color normalButtonColor;
    public Color levelupButtonColor;

    // 소녀의 울음 포인트
    public float tearPoint; // 각 아이템별 legacy, 현재까지 누적된 포인트가 아니라 tap 심으면 증가하는 포인트
    public float tearPointSum; // 모든 게임 진행도 관련 포인트

    /// <summary>
    /// Denominator for the bar fill; for example, a sum of 50 with maxTearPoint 200 fills a quarter
    /// of the bar.
    /// </summary>
    public float maxTearPoint; // 게이지 바의 끝을 정한다

    // 요정 자동터치 소녀의 울음 포인트
    public float elfPoint;

    public float tearExp;
    public float tearExpRequestForLevelUp;
    public float elfExp;
    public float elfExpRequestForLevelUp;

    public int tearLevel; //눈물 레벨업에 관련된 
    public int elfLevel;

    public bool canTearLevelUp; // 눈물 아이템이 레벨업 할 수 있는지 조건검사
    public bool canElfLevelUp;

    public IEnumerator elfPointCoroutine;

    private Touch tempTouch;
    private float[] tearExpForLevelup = new float[] {10, 15, 20, 34, 51, 74, 1400, 1600, 3800, 5000 };
    private float[] elfExpForLevelup = new float[] { 400, 600, 800, 1200, 1600, 2000, 2400, 3000, 5600, 8200 };

    /// <summary>
    /// Seconds left before the sad face is hidden; it starts at 1.5, but each later reset in Update
    /// sets it to 2.0.
    /// </summary>
    public float targetTime = 1.5f;

    /// <summary>
    /// Taken from tearPointSum on each tear level-up; after every purchase it is multiplied by 1.5
    /// and truncated to a whole number.
    /// </summary>
    private float tearLevelUpCost = 10;
    private float elfLevelUpCost = 100;


    /// <summary>
    /// Assigned in Start by the first GameManager that starts; later instances leave it unchanged.
    /// </summary>
    public static GameManager Instance;

    private void Awake()
    {
        // Requests full-screen 1920x1080 before any Start runs.
        Screen.SetResolution(1920, 1080, true);
    }

    void Start()
    {
        // Overrides any inspector value, so every session begins at one point per tap.
        tearPoint = 1.0f;

        if (Instance == null) {
            Instance = this;
        }

        InitBottomValues();
    }

    /// <summary>
    /// Re-syncs the bar, the sum label and both per-item point labels from the current fields; both
    /// level-up methods call it after changing points.
    /// </summary>
    private void InitBottomValues()
    {
        RefreshSumPointIconValue();
        RefreshBar();
        RefreshItemValue(tearPointText.GetComponent<TextMeshProUGUI>(), tearPoint.ToString());
        RefreshItemValue(elfPointText.GetComponent<TextMeshProUGUI>(), elfPoint.ToString());
    }

    public void RefreshSumPointIconValue()
    {
        // Sums of 1000 or more are shown in thousands with two decimals and an "a" suffix, so 1500
        // becomes 1.50a; smaller sums print as they are.
        string sumText = tearPointSum < 1000.0f ? tearPointSum.ToString() : (tearPointSum / 1000.0f).ToString("N2") + "a";
        RefreshItemValue(tearSumPointText.GetComponent<TextMeshProUGUI>(), sumText);
    }

    private void RefreshItemValue(TextMeshProUGUI itemTextView, string value)
    {
        itemTextView.text = value;
    }

    void Update()
    {
        if (Input.touchCount > 0) {

            for (int i = 0; i < Input.touchCount; i++) {
                // A touch over a UI element ends the whole Update for this frame, so no tap is
                // scored and the sad-face timer below does not advance.
                if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(Input.GetTouch(i).fingerId))
                {
                    return;
                }
                tempTouch = Input.GetTouch(i);
                // Only a touch in its Began phase scores, and the break after scoring means at
                // most one tap counts per frame.
                if (tempTouch.phase == TouchPhase.Began) {
                    // A raycast hit on any non-effect object, including a golden heart, uses up
                    // the tap instead of scoring it.
                    if (GetClickedObject() != null) {
                        Debug.Log("뭐가있네?");
                        return;
                    }
                    // 이펙트 등 모든 처리 


                    if (!IsGirlSad()) {
                        MakeGirlSad(true);
                    }
                    MakeRisingText();
                    // The sum must change before RefreshBar, RefreshSumPointIconValue and
                    // ChekNewIcon run, because all three read tearPointSum.
                    AddTearPointToSum(tearPoint);

                    // 바를 채운다.
                    RefreshBar();

                    MakeTear();

                    RefreshSumPointIconValue();

                    ChekNewIcon();

                    break;
                }
            }
        }

        // Counts the sad face down; when the time runs out, the face is hidden and the timer is
        // reset to 2 seconds for the next tap.
        if (IsGirlSad()) {
            targetTime -= Time.deltaTime;

            if (targetTime <= 0) {
                MakeGirlSad(false);
                targetTime = 2.0f;
            }
        }
    }

    private void MakeTear()
    {
        // Asks the tear generator for its tear effect, then places two tear prefabs just above the
        // sad face, 0.12 to the left and to the right.
        tearGenerator.GetComponent<TearGenerator>().GenerateTearVector();

        Instantiate(LeftTear, sadFace.transform.position + new Vector3(-0.12f, 0.3f), LeftTear.transform.rotation);
        Instantiate(RightTear, sadFace.transform.position + new Vector3(0.12f, 0.3f), RightTear.transform.rotation);

    }

    /// <summary>
    /// Sets the new badges, the can-level-up flags and the button colours from affordability. The
    /// elf side also needs the elf to be active, so it stays off before InitElf whatever the sum.
    /// </summary>
    public void ChekNewIcon()
    {
        if (tearPointSum >= tearLevelUpCost) {
            tearButtonNew.SetActive(true);
            canTearLevelUp = true;
            tearLevelUpButton.GetComponent<Image>().color = levelupButtonColor;
        } else {
            tearButtonNew.SetActive(false);
            canTearLevelUp = false;
            tearLevelUpButton.GetComponent<Image>().color = normalButtonColor;
        }

        if ((tearPointSum >= elfLevelUpCost) && elf.active) {
            elfButtonNew.SetActive(true);
            canElfLevelUp = true;
            elfLevelUpButton.GetComponent<Image>().color = levelupButtonColor;
        } else {
            elfButtonNew.SetActive(false);
            canElfLevelUp = false;
            elfLevelUpButton.GetComponent<Image>().color = normalButtonColor;
        }
    }

    public void RefreshBar()
    {
        // The fill is the fraction of maxTearPoint collected; 50 of 200 gives 0.25.
        pointBar.GetComponent<Image>().fillAmount = tearPointSum / maxTearPoint;
    }

    public void AddTearPointToSum(float tearPoint)
    {
        tearPointSum = tearPointSum + tearPoint;
    }

    public void MakeRisingText()
    {
        // The floating number is parented to the canvas, and a world point just above
        // risingTextPosition is converted to screen space for its position.
        GameObject newRisingText = Instantiate(risingText, new Vector2(0, 0), Quaternion.identity);
        newRisingText.GetComponent<TextMeshProUGUI>().text = tearPoint.ToString();
        newRisingText.GetComponent<RectTransform>().SetParent(canvas.transform, false);
        newRisingText.GetComponent<RectTransform>().position = Camera.main.WorldToScreenPoint(risingTextPosition.transform.position + new Vector3(0.015f, 0.5f));
    }

    /// <summary>
    /// Shows double the current tearPoint at a given world position; it only displays the number
    /// and adds nothing to the sum.
    /// </summary>
    public void MakeRisingTextForBlossom(GameObject risingText, Vector3 position)
    {
        GameObject newRisingText = Instantiate(risingText, new Vector2(0, 0), Quaternion.identity);
        newRisingText.GetComponent<TextMeshProUGUI>().text = (tearPoint * 2).ToString();
        newRisingText.GetComponent<RectTransform>().SetParent(canvas.transform, false);
        newRisingText.GetComponent<RectTransform>().position = Camera.main.WorldToScreenPoint(position + new Vector3(0f, 0.3f));
    }

    private void MakeGirlSad(bool isSad)
    {
        girlSadFace.SetActive(isSad);
    }

    private bool IsGirlSad()
    {
        return girlSadFace.active;
    }

    // 현재 클릭된 것이 있으면 그 오브젝트를 리턴한다.
    private GameObject GetClickedObject()
    {
        RaycastHit hit;
        GameObject target = null;
        // Returns null on a miss or on an effect tag, so those taps still score; any other hit
        // object is returned and blocks scoring.
        Ray ray = Camera.main.ScreenPointToRay(tempTouch.position);
        // No maximum distance is passed, so scaling the direction does not limit the length of the
        // ray.
        if (Physics.Raycast(ray.origin, ray.direction * 10, out hit)) {
            target = hit.collider.gameObject;

            Debug.Log("오브젝트 = " + target);

            // A golden heart is hidden and the heart generator restarts its coroutine; the heart
            // is still returned, so this tap adds no tears.
            if (target.tag == "GoldenHeart") {
                target.SetActive(false);
                heartGenerator.GetComponent<HeartGenerator>().RestartHeartCoroutine();
            }

            if (target.tag.Equals("TearArrivalArea") || target.tag.Equals("BlastEffect") || target.tag.Equals("Tear")) {
                return null; // 이펙트나 효과 등은 클릭무시
            }
        }
        return target;
    }

    /// <summary>
    /// Spends tearLevelUpCost only when ChekNewIcon last marked it affordable, and adds one tap
    /// point and one level. The cost then runs 10, 15, 22, 33 as 1.5x is truncated.
    /// </summary>
    public void tearLevelUp()
    {
        if (canTearLevelUp) {
            tearPointSum -= tearLevelUpCost;
            tearPoint += 1;
            tearLevel += 1;
            InitBottomValues();
            tearLevelUpCost = (int)(tearLevelUpCost * 1.5);
            // Re-checked against the reduced sum and the new cost, so the badge clears when the
            // next level is out of reach.
            ChekNewIcon();
            Debug.Log("눈물 레벨업을 하였습니다.");

            //요정이벤트 트리거
            if (tearLevel == 10) {
                elfLockedButton.SetActive(false);
                elfBornButton.SetActive(true);
            }

            //나무 이벤트 트리거 
            if (tearLevel == 10) {
                checkReleaseTreeButton();
            }
        }
    }

    private void checkReleaseTreeButton()
    {
        // Both thresholds must hold, and this runs when either level reaches its threshold, so
        // whichever arrives second unlocks the tree.
        if ((tearLevel >= 10) && (elfLevel >= 5)) {
            treeLockedButton.SetActive(false);
            treeBornButton.SetActive(true);
        }
    }

    /// <summary>
    /// Each level adds two to the elf's per-second income; the cost grows by 1.3x with truncation,
    /// for example 100, 130, 169, 219.
    /// </summary>
    public void elfLevelUp()
    {
        if (canElfLevelUp) {
            tearPointSum -= elfLevelUpCost;
            elfPoint += 2;
            elfLevel += 1;
            InitBottomValues();
            elfLevelUpCost = (int)(elfLevelUpCost * 1.3);
            ChekNewIcon();
            Debug.Log("요정 레벨업을 하였습니다.");
            if (elfLevel == 5) {
                checkReleaseTreeButton();
            }
        }
    }

    /// <summary>
    /// Loops for as long as the coroutine runs, adding elfPoint to the sum every second and
    /// refreshing the same displays a tap does.
    /// </summary>
    IEnumerator ElfPointCoroutine()
    {
        while (true) {
            yield return new WaitForSeconds(1.0f);
            AddTearPointToSum(elfPoint);
            RefreshBar();
            RefreshSumPointIconValue();
            ChekNewIcon();
        }
    }

    public void UpdateDIsplayInformationForTearWindow()
    {
        tearPointTextInItem.GetComponent<TextMeshProUGUI>().text = tearPoint + " / " + GlobalWord.Instance.word_Tap;
        tearLevelTextInItem.GetComponent<TextMeshProUGUI>().text = GlobalWord.Instance.word_Level + " " + tearLevel;
        // Uses the same thousands formatting as the sum label, so a cost of 1500 reads 1.50a.
        string text = tearLevelUpCost < 1000.0f ? tearLevelUpCost.ToString() : (tearLevelUpCost / 1000.0f).ToString("N2") + "a";
        tearCostForLevelUpTextInItem.GetComponent<TextMeshProUGUI>().text = text;
    }

    public void UpdateDIsplayInformationForElfWindow()
    {
        string pointText = elfPoint.ToString();
        if (!elf.active) {
            pointText = "8"; // 가시화 되지 않았을 경우에는 초기값을 보여주도록 한다.
        }
        elfPointTextInItem.GetComponent<TextMeshProUGUI>().text = pointText + " / " + GlobalWord.Instance.word_Tap;
        elfLevelTextInItem.GetComponent<TextMeshProUGUI>().text = GlobalWord.Instance.word_Level + " " + elfLevel;

        string text = elfLevelUpCost < 1000.0f ? elfLevelUpCost.ToString() : (elfLevelUpCost / 1000.0f).ToString("N2") + "a";
        elfCostForLevelUpTextInItem.GetComponent<TextMeshProUGUI>().text = text;
    }

    /// <summary>
    /// Shows the elf, sets its income to 8 per second and starts the income coroutine, keeping the
    /// handle in elfPointCoroutine. The placeholder 8 in the elf window matches this value.
    /// </summary>
    public void InitElf()
    {
        elfBornButton.SetActive(false);
        elfLevelUpButton.SetActive(true);
        elf.SetActive(true);
        elfPoint = 8;

        UpdateDIsplayInformationForElfWindow();
        RefreshItemValue(elfPointText.GetComponent<TextMeshProUGUI>(), elfPoint.ToString());

        elfPointCoroutine = ElfPointCoroutine();
        StartCoroutine(elfPointCoroutine);
    }

    /// <summary>
    /// Shows the tree, swaps its buy button for the level-up button and activates the heart
    /// generator object.
    /// </summary>
    public void InitTree()
    {
        tree.SetActive(true);

        treeBornButton.SetActive(false);
        treeLevelUpButton.SetActive(true);

        heartGenerator.SetActive(true);
    }

}
