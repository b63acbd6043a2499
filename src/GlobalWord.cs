/*
 * Holds the game's display text and a few replacement sprites in either English or Korean, chosen
 * once from wordManager.IsEng when Start runs. Start publishes this component as the static
 * Instance and copies the language flag. It then fills the talk lines, elf names and short UI
 * words in place, and pushes the results into other managers: the elf manager rebuilds its base
 * elf info from the new names, story and memory sprite slots receive English images, and the skill
 * manager refreshes five descriptions and five seal buttons. Other scripts read these fields
 * directly, so they see the chosen language only after Start has finished.
 */
using UnityEngine;
using UnityEngine.UI;

public class GlobalWord : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, not Awake, so any script that reads it before this Start has run, for
    /// example in its own Awake, finds it null.
    /// </summary>
    public static GlobalWord Instance;

    /// <summary>
    /// Copied from wordManager.IsEng once in Start. NoonnaTalk, ElfName, ETC and EngSpirte branch
    /// on it, so changing it later has no effect until those methods are called again.
    /// </summary>
    public bool isEng; // 영어인지 한국어인지.

    // "누나" 한테 하는 말 번역.
    public string[] noonnaTalk;

    // Elf 의 이름
    // Elf 생성 Noona 생성에 필요하기 때문에 keys 가 아닌 따로 빼서 관리.
    public string[] elfName;

    // 기타
    public string word_Tap;       // 탭
    public string word_sec;       // 초
    /// <summary>
    /// Set to an empty string in both languages, so text built by appending it gains nothing.
    /// </summary>
    public string word_gae;       // 개
    public string word_Growth;    // 성장
    public string word_Select;    // 선택하기
    public string word_Purchase;  // 구매하기
    public string word_Owned;     // 보유
    public string word_Active;    // 활동
    public string word_Stored;    // 휴식
    public string word_Placed;    // 배치
    public string word_Placed_complete;// 배치완료
    public string word_TearLv;    // 눈물레벨
    public string word_GardenLv;  // 정원레벨
    public string word_Level;     // 레벨
    public string word_Owned_ing; // 보유중
    public string word_Replay;    // 다시보기
    public string word_Watch;     // 보기
    public string word_WatchAds;  //광고 보기

    // 영어로 바꿀 스프라이트들, SpriteRenderer.
    public Sprite engMemory1_15;
    /// <summary>
    /// Assigned in the inspector and used only by EngSpirte, which writes each one into a fixed
    /// array slot.
    /// </summary>
    public Sprite engMemory3_16;
    public Sprite engMemory4_14;
    public Sprite engMemory4_16;
    public Sprite engMemory4_18;
    public Sprite engMemory5_08;
    public Sprite engMemory5_19;
    public Sprite engMemory5_20;
    public Sprite engMemory5_21;
    public Sprite engMemory5_23;

    // Use this for initialization
    void Start()
    {
        // Global Word 스크립트를 전역으로 사용.
        Instance = this;
        // This read depends on CryDataTest.Instance and its wordManager already being set up. It
        // must come before the calls below, because they branch on isEng.
        isEng = CryDataTest.Instance.wordManager.IsEng;

        NoonnaTalk();
        // ElfName also makes the elf manager rebuild its base info, so that manager holds the
        // translated names as soon as this call returns.
        ElfName();
        ETC();
        EngSpirte();
        // Runs last, after the text above is set. It does not read isEng itself; it only asks the
        // skill manager to refresh its descriptions and seal buttons.
        UpdateSkillManager();
    }

    // 수만가지 누나에게 하는 말 투
    public void NoonnaTalk()
    {
        // The array is filled by index, not created here. The one set in the inspector needs at
        // least 70 slots or index 69 throws IndexOutOfRangeException. Slots past 69 keep whatever
        // text they already had. Callers that pick an index get that slot's line in whichever
        // language was chosen.
        if (isEng)
        {
            noonnaTalk[0] = "It's ok to cry";
            noonnaTalk[1] = "It is happier to forgive than to hate";
            noonnaTalk[2] = "The garden grows with tears";
            noonnaTalk[3] = "It's ok to cry";
            noonnaTalk[4] = "Don’t think that you’re alone";
            noonnaTalk[5] = "Never give up";
            noonnaTalk[6] = "Can we be happy together?";
            noonnaTalk[7] = "Tears have healing power";
            noonnaTalk[8] = "Don't fight the tears!";
            noonnaTalk[9] = "Don’t worry, my dear";
            noonnaTalk[10] = "This is a crying game";
            noonnaTalk[11] = "I want to cry";
            noonnaTalk[12] = "Tears create healing power";
            noonnaTalk[13] = "It's ok to cry, when you're sad";
            noonnaTalk[14] = "When was the last time you cried?";
            noonnaTalk[15] = "I'm sad";
            noonnaTalk[16] = "If it’s hard to tap, strengthen the fairy";
            noonnaTalk[17] = "Could I be happy again?";
            noonnaTalk[18] = "Tears are seeds of healing";
            noonnaTalk[19] = "I will always be with you";
            noonnaTalk[20] = "You are not alone";
            noonnaTalk[21] = "Never give up";
            noonnaTalk[22] = "If at bottom, the only thing left is to go up";
            noonnaTalk[23] = "That's not your fault";
            noonnaTalk[24] = "You were born to be loved";
            noonnaTalk[25] = "SHINING STAR IN THE DARK";
            noonnaTalk[26] = "SHINING STAR IN THE DARK";
            noonnaTalk[27] = "You are not alone";
            noonnaTalk[28] = "The most precious thing is invisible";
            noonnaTalk[29] = "Tears will take away sadness";
            noonnaTalk[30] = "The fairies are born from flowers";
            noonnaTalk[31] = "I miss you";
            noonnaTalk[32] = "Have you cried enough?";
            noonnaTalk[33] = "Using skills increases your growth";
            noonnaTalk[34] = "I'm sorry I love you Thank you";
            noonnaTalk[35] = "I'm sorry";
            noonnaTalk[36] = "Thank you";
            noonnaTalk[37] = "I love you";
            noonnaTalk[38] = "Giving is happier than receiving";
            noonnaTalk[39] = "There's always the sun behind the clouds";
            noonnaTalk[40] = "Love yourself and cherish others";
            noonnaTalk[41] = "I want to cry";
            noonnaTalk[42] = "Forgiveness completes love";
            noonnaTalk[43] = "My effort of today makes the future.";
            noonnaTalk[44] = "Rough day huh?";
            noonnaTalk[45] = "One needs to empty in order to fill";
            noonnaTalk[46] = "Play Noonkey when you’re sad";
            noonnaTalk[47] = "Play Noonkey when you’re sad";
            noonnaTalk[48] = "Tears will take away sadness";
            noonnaTalk[49] = "Happiness comes when we stop complaining";
            noonnaTalk[50] = "Noona has a brother.";
            noonnaTalk[51] = "The name of the bear is 'Big Hug'";
            noonnaTalk[52] = "You can cry when you want to cry";
            noonnaTalk[53] = "You are the most precious person in the world";
            noonnaTalk[54] = "Do not worry, you're growing every day";
            noonnaTalk[55] = "Cheer up!";
            noonnaTalk[56] = "This too will pass";
            noonnaTalk[57] = "You are a really nice person";
            noonnaTalk[58] = "It’s ok if you fail";
            noonnaTalk[59] = "This will be comforting";
            noonnaTalk[60] = "You are the most precious person in the world";
            noonnaTalk[61] = "I'm proud of you";
            noonnaTalk[62] = "Listen to healing music";
            noonnaTalk[63] = "You are the most precious person in the world";
            noonnaTalk[64] = "I want to see you here sometimes";
            noonnaTalk[65] = "Cheer up!";
            noonnaTalk[66] = "Rough day huh?";
            noonnaTalk[67] = "Dreams come true";
            noonnaTalk[68] = "Don't doubt yourself";
            noonnaTalk[69] = "I will always cheer you up";
        }
        else
        {
            // Some Korean lines contain \n to break a speech line in two; none of the English
            // lines do.
            noonnaTalk[0] = "울어도 괜찮아";
            noonnaTalk[1] = "치유력을 모아서\n정원요소를 탄생시켜봐";
            noonnaTalk[2] = "정원은 초록하트로 성장해";
            noonnaTalk[3] = "자연물이 탄생하면\n스토리를 모을 수 있어";
            noonnaTalk[4] = "레벨업 버튼을 꾹 누르면\n레벨이 연속으로 올라가";
            noonnaTalk[5] = "쉽게 포기하지 마세요";
            noonnaTalk[6] = "요정은 자동으로\n치유력을 창조해";
            noonnaTalk[7] = "하트는 치유력이라고 불러";
            noonnaTalk[8] = "눈나가 왜 우는지\n궁금하지 않아?";
            noonnaTalk[9] = "걱정 말아요 그대";
            noonnaTalk[10] = "눈물 펑펑 흘리는 게임";
            noonnaTalk[11] = "울고 싶어요";
            noonnaTalk[12] = "눈물은 치유력을 창조해요";
            noonnaTalk[13] = "슬퍼지면 어때요\n울어버리면 되지";
            noonnaTalk[14] = "맘껏 울어본 적 언제였어?";
            noonnaTalk[15] = "힘들어요";
            noonnaTalk[16] = "탭이 힘들다면\n요정과 스킬을 강화시켜봐";
            noonnaTalk[17] = "다시 행복할 수 있을까?";
            noonnaTalk[18] = "눈물은 힐링의 씨앗";
            noonnaTalk[19] = "언제나 네 곁에 있을거야";
            noonnaTalk[20] = "넌 혼자가 아니야";
            noonnaTalk[21] = "절대 포기하지 마세요";
            noonnaTalk[22] = "바닥이면 어때\n올라갈 일만 남았어";
            noonnaTalk[23] = "괜찮아 네 잘못이 아니야";
            noonnaTalk[24] = "당신은 사랑받기 위해\n태어난 사람";
            noonnaTalk[25] = "어둠이 깊을수록\n별은 밝게 빛나";
            noonnaTalk[26] = "이별은 만남의 시작";
            noonnaTalk[27] = "힘들땐 울어도 괜찮아";
            noonnaTalk[28] = "가장 소중한 건\n눈에 보이지 않아";
            noonnaTalk[29] = "눈물이 슬픔을 가져갈거야";
            noonnaTalk[30] = "요정은 꽃에서 탄생해";
            noonnaTalk[31] = "눈물정원이 따뜻한\n위로가 되길 바래";
            noonnaTalk[32] = "정원이 레벨업되면\n눈나가 성장해";
            noonnaTalk[33] = "스킬을 사용하면\n성장이 빨라져";
            noonnaTalk[34] = "미안해 사랑해 고마워";
            noonnaTalk[35] = "미안해";
            noonnaTalk[36] = "고마워";
            noonnaTalk[37] = "사랑해";
            noonnaTalk[38] = "행복은 가까운 곳에 있어";
            noonnaTalk[39] = "구름 뒤엔 언제나\n태양이 있어";
            noonnaTalk[40] = "쓴맛을 알아야\n단맛을 알아요";
            noonnaTalk[41] = "울고 싶어라";
            noonnaTalk[42] = "행복해지는 재능은\n누구에게나 있어";
            noonnaTalk[43] = "오늘이 내일을 만들어요";
            noonnaTalk[44] = "힘들었지?";
            noonnaTalk[45] = "비움이 있어야 채움이 있어";
            noonnaTalk[46] = "울고 싶을땐 '눈키'";
            noonnaTalk[47] = "안아주고 싶을땐 '빅허그'";
            noonnaTalk[48] = "눈물이 상처를 씻어줄거야";
            noonnaTalk[49] = "자연물이 탄생하면\n기억의 조각을 획득해";
            noonnaTalk[50] = "눈나에겐 동생이 있어";
            noonnaTalk[51] = "곰돌이의 이름은 '품이'";
            noonnaTalk[52] = "울고 싶을땐 울자";
            noonnaTalk[53] = "생각이 많아지면\n용기가 작아져";
            noonnaTalk[54] = "걱정하지마\n넌 매일 성장하고 있어";
            noonnaTalk[55] = "네 걱정은 항상 앞서가";
            noonnaTalk[56] = "이 또한 지나가리라";
            noonnaTalk[57] = "넌 정말 괜찮은 사람이야";
            noonnaTalk[58] = "넘어져도 괜찮아";
            noonnaTalk[59] = "산다는건 다 그런 거래요";
            noonnaTalk[60] = "이곳은 마음속 눈물정원";
            noonnaTalk[61] = "난 네가 자랑스러워";
            noonnaTalk[62] = "힐링음악을 들어봐\n위로가 될거야";
            noonnaTalk[63] = "넌 세상에서\n제일 소중한 사람이야";
            noonnaTalk[64] = "널 자주 볼 수 있길";
            noonnaTalk[65] = "힘내!!";
            noonnaTalk[66] = "오늘 하루도 힘들었지?";
            noonnaTalk[67] = "오늘 하루 행복하길";
            noonnaTalk[68] = "네 선택을 믿어";
            noonnaTalk[69] = "네 꿈은 참 근사해";
        }
    }

    // Elf 이름
    public void ElfName()
    {
        // Like noonnaTalk, elfName is written by index and needs at least 10 slots. All ten names
        // are written before SetBaseElfInfo is called, so the elf manager's rebuild sees either
        // the full English set or the full Korean set, never a mix.
        if (isEng)
        {
            elfName[0] = "Rose Fairy";
            elfName[1] = "Tulip Fairy";
            elfName[2] = "Daffodil Fairy";
            elfName[3] = "Saffron Fairy";
            elfName[4] = "Adonis Fairy";
            elfName[5] = "Poppy Fairy";
            elfName[6] = "Callar Fairy";
            elfName[7] = "Zinnia Fairy";
            elfName[8] = "Almond Fairy";
            elfName[9] = "Plum Fairy";
        }
        else
        {
            elfName[0] = "장미의 요정";
            elfName[1] = "튤립의 요정";
            elfName[2] = "수선화의 요정";
            elfName[3] = "샤프란의 요정";
            elfName[4] = "아도니스의 요정";
            elfName[5] = "양귀비의 요정";
            elfName[6] = "칼라의 요정";
            elfName[7] = "백일홍의 요정";
            elfName[8] = "아몬드의 요정";
            elfName[9] = "매화의 요정";
        }
        // 번역 이후, 엘프 이름 딕셔너리에 반영
        CryDataTest.Instance.elfManager.SetBaseElfInfo();
    }

    // 기타
    public void ETC()
    {
        // Plain field assignments; both branches set the same eighteen fields. Only the text
        // differs, so each field holds one language's word at a time.
        if (isEng)
        {
            word_Tap = "Tap";
            word_sec = "sec";
            word_gae = string.Empty;
            word_Growth = "Growth";
            word_Select = "Select";
            word_Purchase = "Purchase";
            word_Owned = "Owned";
            word_Active = "Active";
            word_Stored = "Stored";
            word_Placed = "Placed";
            // In English this reads the same as word_Placed, so the two states show identical
            // text.
            word_Placed_complete = "Placed";
            word_TearLv = "Tear Lv";
            word_GardenLv = "Garden Lv";
            word_Level = "Level";
            word_Owned_ing = "Owned";
            word_Replay = "Replay";
            word_Watch = "Watch";
            word_WatchAds = "WatchAds";
        }
        else
        {
            word_Tap = "탭";
            word_sec = "초";
            word_gae = string.Empty;
            word_Growth = "성장";
            word_Select = "선택하기";
            word_Purchase = "구매하기";
            word_Owned = "보유";
            word_Active = "활동";
            word_Stored = "휴식";
            word_Placed = "배치";
            word_Placed_complete = "배치완료";
            word_TearLv = "눈물레벨";
            word_GardenLv = "정원레벨";
            word_Level = "레벨";
            word_Owned_ing = "보유중";
            word_Replay = "다시보기";
            word_Watch = "보기";
            word_WatchAds = "광고보기";
        }
    }

    // SkillManager 스킬설명, 버튼 잠금 / 해금 텍스트 번역
    public void UpdateSkillManager()
    {
        // Descriptions are refreshed for skills 0 through 4 in turn. GoldenFlowerController casts
        // skills[4] to GoldenFlower, so index 4 is that skill.
        CryDataTest.Instance.skillManager.UpdateSkillDesc(0);
        CryDataTest.Instance.skillManager.UpdateSkillDesc(1);
        CryDataTest.Instance.skillManager.UpdateSkillDesc(2);
        CryDataTest.Instance.skillManager.UpdateSkillDesc(3);
        CryDataTest.Instance.skillManager.UpdateSkillDesc(4);

        // Seal buttons are addressed by string key rather than by index; each of the five keys
        // gets one call.
        CryDataTest.Instance.skillManager.SetSealButtonInfo("fever");
        CryDataTest.Instance.skillManager.SetSealButtonInfo("snowFlower");
        CryDataTest.Instance.skillManager.SetSealButtonInfo("moonLight");
        CryDataTest.Instance.skillManager.SetSealButtonInfo("starLight");
        CryDataTest.Instance.skillManager.SetSealButtonInfo("goldenFlower");
    }

    // 스프라이트 번역
    public void EngSpirte()
    {
        // Only the English branch exists. With isEng false nothing is replaced, the inspector
        // sprites stay as they are, and an earlier English swap is not undone.
        if (isEng)
        {
            // These are fixed positions in storyImages. If that array is reordered or resized in
            // the inspector, these indices must be changed to match.
            CryDataTest.Instance.noonaManager.storyDirector.storyImages[14] = engMemory1_15;
            CryDataTest.Instance.noonaManager.storyDirector.storyImages[51] = engMemory3_16;

            CryDataTest.Instance.noonaManager.storyDirector.storyImages[68] = engMemory4_14;
            CryDataTest.Instance.noonaManager.storyDirector.storyImages[70] = engMemory4_16;
            CryDataTest.Instance.noonaManager.storyDirector.storyImages[72] = engMemory4_18;

            CryDataTest.Instance.noonaManager.storyDirector.storyImages[86] = engMemory5_08;
            CryDataTest.Instance.noonaManager.storyDirector.storyImages[97] = engMemory5_19;
            CryDataTest.Instance.noonaManager.storyDirector.storyImages[98] = engMemory5_20;
            CryDataTest.Instance.noonaManager.storyDirector.storyImages[99] = engMemory5_21;
            CryDataTest.Instance.noonaManager.storyDirector.storyImages[101] = engMemory5_23;

            // The same sprites written to storyImages[68] and [86] also go into the memory
            // manager's chapter arrays, so both places show the English image.
            CryDataTest.Instance.dataManager.memoryManager.chapter4[6] = engMemory4_14;
            CryDataTest.Instance.dataManager.memoryManager.chapter5[12] = engMemory5_08;
        }
    }
}
