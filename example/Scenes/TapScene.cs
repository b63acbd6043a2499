/*
 * Builds the "Tap" scene entirely in code when the Scene attribute picks Build. The canvas is
 * created first and kept in a static field, because Panel always puts its panel under it. Prefabs
 * are made before the objects that refer to them: the blast goes into both tears, and the rising
 * text goes into the blossom and GameManager. World objects are placed with Obj in world units. UI
 * objects are placed with Ui in screen pixels on a 1920×1080 canvas centred at (960,540), so each
 * given position is absolute whatever the parent. Small helpers add only the components each kind
 * of object needs: label, panel, button, box collider, tear and heart.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds the tap scene ("Tap") in code: GameManager with every object its fields point at, the
/// tear, blast, rising-text and blossom prefabs, the elf, the tree with its hearts, and the small
/// controls (quit popup, bottom button, cheat and window toggles, swipe, list, button group).
/// World: camera at (0,0,-10), the girl at the screen centre (960,540), the tear arrival area
/// below her, the tree and hearts on the left. UI (screen pixels): point texts and bar at the top,
/// level-up buttons at the bottom.
/// </summary>
public static class TapScene
{
    /// <summary>
    /// Set at the start of Build and read by Panel; calling Panel before Build would parent panels
    /// to null.
    /// </summary>
    static GameObject canvas;

    [Scene("Tap")]
    public static void Build()
    {
        var cam = Obj("Main Camera", null, 0, 0);
        cam.transform.position = new Vector3(0, 0, -10);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        Obj("EventSystem", null, 0, 0).AddComponent<EventSystem>();
        canvas = new GameObject("Canvas", typeof(RectTransform));
        canvas.AddComponent<Canvas>().renderMode = RenderMode.ScreenSpaceOverlay;
        canvas.AddComponent<CavasController>();
        ((RectTransform)canvas.transform).sizeDelta = new Vector2(1920, 1080);
        // The canvas centre is half of its 1920×1080 size, so child positions given in screen
        // pixels line up with the screen.
        canvas.transform.position = new Vector3(960, 540);

        // Floating "+N": the text on the root, an icon beside it; neither catches taps.
        var rising = Ui("RisingText", null, 0, 0, 120, 60);
        var risingText = rising.AddComponent<TextMeshProUGUI>();
        risingText.raycastTarget = false;
        var icon = Ui("Icon", rising, -60, 0, 40, 40).AddComponent<Image>();
        icon.raycastTarget = false;
        // The fading controller gets both the icon and the text, so both rise and fade together.
        // Rise speed is 1 and fade speed 0.1.
        var fading = rising.AddComponent<DisapearringTextController>();
        fading.image = icon;
        fading.text = risingText;
        fading.risingSpeed = 1f;
        fading.fadeSpeed = 0.1f;
        // Made a prefab only after all its parts are attached, so copies carry the icon and
        // controller.
        EngineHost.MakePrefab(rising);

        var blast = Obj("BlastEffect", null, 0, 0);
        blast.tag = "BlastEffect";
        blast.AddComponent<BlastEffectController>();
        Box(blast, 0.3f, 0.3f); // taps on it pass (its tag); a trigger here would burst every later tear
        EngineHost.MakePrefab(blast);
        // The two tears are mirror images: the left one has isRight false and a +30° tilt, the
        // right one isRight true and −30°. Both share the same blast prefab.
        var leftTear = Tear("LeftTear", false, 30, blast);
        var rightTear = Tear("RightTear", true, -30, blast);

        var blossom = Obj("Blossom", null, 0, 0);
        blossom.AddComponent<BlossomController>().tearPointText = rising;
        Box(blossom, 0.5f, 0.5f, 0.5f);
        blossom.AddComponent<Rigidbody>().useGravity = false; // it falls by its own steps
        EngineHost.MakePrefab(blossom);

        var tearGenerator = Obj("TearGenerator", null, 0, 0).AddComponent<TearGenerator>();
        // The field name firsrtXForce is kept as the component declares it.
        tearGenerator.firsrtXForce = 2;
        var cry = Obj("CryDataTest", null, 0, 0).AddComponent<CryDataTest>();
        cry.tearGenerator = tearGenerator;
        var sound = Obj("SoundManager", null, 0, 0);
        sound.AddComponent<AudioSource>();
        cry.soundEffectManager = sound.AddComponent<SoundManager>();
        // Resources.Load returns null when no clip exists at that path, which would leave a null
        // entry in the array.
        cry.soundEffectManager.soundEffects = new[] { Resources.Load<AudioClip>("Sounds/Button") };
        cry.wordManager = cry.gameObject.AddComponent<WordManager>();
        // GlobalWord.Start needs the idle game's managers; this scene takes only its words.
        var words = Obj("GlobalWord", null, 0, 0).AddComponent<GlobalWord>();
        // A disabled MonoBehaviour never receives Start from Unity, so only the calls below set it
        // up.
        words.enabled = false;
        // isEng must be set before ETC runs. Instance is assigned last, so no reader sees a
        // half-built word object.
        words.isEng = cry.wordManager.IsEng;
        words.ETC();
        GlobalWord.Instance = words;

        // Tears land in the arrival area (a trigger); the ground below stops blossoms.
        var area = Obj("TearArrivalArea", null, 0, -1.5f);
        area.tag = "TearArrivalArea";
        // Box returns the collider, so only the arrival area becomes a trigger. The ground at y
        // −4.25 sits below the area at y −1.5 and stays solid.
        Box(area, 6, 1).isTrigger = true;
        Box(Obj("Ground", null, 0, -4.25f), 20, 0.5f);

        var gm = Obj("GameManager", null, 0, 0).AddComponent<GameManager>();
        var girl = Obj("Girl", null, 0, 0);
        // Obj sets world positions, so both faces land at (0,0.2) no matter where the girl is.
        // Only SadFace starts active.
        gm.sadFace = Obj("SadFace", girl, 0, 0.2f);
        gm.girlSadFace = Obj("GirlSadFace", girl, 0, 0.2f, false);
        gm.risingTextPosition = Obj("RisingTextPosition", girl, 0, 1.5f);
        gm.risingText = rising;
        gm.canvas = canvas;
        gm.LeftTear = leftTear;
        gm.RightTear = rightTear;
        gm.tearGenerator = tearGenerator.gameObject;
        gm.maxTearPoint = 100;
        gm.normalButtonColor = Color.white;
        gm.levelupButtonColor = Color.yellow;

        // The elf, tree and heart generator all start inactive.
        var elf = Obj("Elf", null, 0, -1, false);
        var walker = elf.AddComponent<ElfController>();
        walker.blossom = blossom;
        walker.blossomArrivalArea = area;
        gm.elf = elf;
        gm.tree = Obj("Tree", null, -6, 0, false);
        var hearts = Obj("HeartGenerator", null, -6, 0, false);
        var heartGenerator = hearts.AddComponent<HeartGenerator>();
        heartGenerator.tree = gm.tree;
        // The hearts stay active themselves but are hidden while their inactive parent is. At
        // (−6,1) and (−5,1.5) they sit beside the tree at x −6.
        heartGenerator.smallHeart = Heart("SmallHeart", hearts, -6, 1);
        heartGenerator.bigHeart = Heart("BigHeart", hearts, -5, 1.5f);
        gm.heartGenerator = hearts;

        // Labels sit at y 1020, near the top of the 1080-pixel canvas, and start with the texts
        // "0", "1" and "0".
        gm.tearSumPointText = Label("TearSum", canvas, 200, 1020, "0");
        gm.tearPointText = Label("TearPoint", canvas, 500, 1020, "1");
        gm.elfPointText = Label("ElfPoint", canvas, 800, 1020, "0");
        var bar = Ui("Bar", canvas, 1400, 1020, 600, 40).AddComponent<Image>();
        bar.type = Image.Type.Filled;
        bar.fillAmount = 0;
        // GameManager receives the bar's GameObject, not the Image; the fill starts at 0.
        gm.pointBar = bar.gameObject;

        var bottom = Ui("BottomButtons", canvas, 500, 60, 800, 100);
        gm.tearLevelUpButton = Button("TearLevelUpButton", bottom, 200, 60);
        gm.tearButtonNew = Button("TearNew", gm.tearLevelUpButton, 300, 100, false);
        // The elf level-up, born and locked buttons share one spot at (500,60), as the tree's
        // three do at (800,60). Only the locked ones start active, so one button shows in each
        // spot.
        gm.elfLevelUpButton = Button("ElfLevelUpButton", bottom, 500, 60, false);
        gm.elfButtonNew = Button("ElfNew", gm.elfLevelUpButton, 600, 100, false);
        gm.elfBornButton = Button("ElfBornButton", bottom, 500, 60, false);
        gm.elfLockedButton = Button("ElfLockedButton", bottom, 500, 60);
        gm.treeLevelUpButton = Button("TreeLevelUpButton", bottom, 800, 60, false);
        gm.treeBornButton = Button("TreeBornButton", bottom, 800, 60, false);
        gm.treeLockedButton = Button("TreeLockedButton", bottom, 800, 60);
        // The group holds only the three level-up buttons, not the born or locked ones.
        bottom.AddComponent<ButtonGroupController>().buttons = new[] { gm.tearLevelUpButton, gm.elfLevelUpButton, gm.treeLevelUpButton };

        // Item windows, opened by their ToggleWindowButton.
        var tearWindow = Panel("TearWindow", 960, 250, 700, 200, false);
        // Both item windows share one rectangle and start hidden. Their labels sit 200 px apart at
        // x 760, 960 and 1160.
        gm.tearPointTextInItem = Label("TearPointInItem", tearWindow, 760, 250, "");
        gm.tearLevelTextInItem = Label("TearLevelInItem", tearWindow, 960, 250, "");
        gm.tearCostForLevelUpTextInItem = Label("TearCostInItem", tearWindow, 1160, 250, "");
        var elfWindow = Panel("ElfWindow", 960, 250, 700, 200, false);
        gm.elfPointTextInItem = Label("ElfPointInItem", elfWindow, 760, 250, "");
        gm.elfLevelTextInItem = Label("ElfLevelInItem", elfWindow, 960, 250, "");
        gm.elfCostForLevelUpTextInItem = Label("ElfCostInItem", elfWindow, 1160, 250, "");
        Button("TearWindowButton", canvas, 1100, 60).AddComponent<ToggleWindowButton>();
        Button("ElfWindowButton", canvas, 1250, 60).AddComponent<ToggleWindowButton>();

        // Small controls.
        Obj("MainManager", null, 0, 0).AddComponent<MainManager>().quitPopup = Panel("QuitPopup", 960, 540, 600, 300, false);
        // These are world objects with box colliders rather than UI buttons, so they are hit
        // through physics raycasts, not through the canvas.
        var bottomButton = Obj("BottomButton", null, 8, 3);
        bottomButton.AddComponent<BottomButtonController>().popupWindow = Panel("BottomPopup", 1450, 850, 300, 200, false);
        Box(bottomButton, 1, 1);
        var mainBG = Obj("MainBG", null, -8, 3);
        mainBG.AddComponent<MainBGController>();
        Box(mainBG, 1.5f, 1.5f);
        // The cheat panel starts hidden and is handed to the toggle that the cheat button carries.
        Button("CheatButton", canvas, 1850, 700).AddComponent<CheatOnOff>().cheatButtons = Panel("CheatButtons", 1650, 600, 200, 150, false);
        var swipeText = Ui("SwipeText", canvas, 960, 950, 400, 60).AddComponent<Text>();
        // raycastTarget false keeps the swipe readout from swallowing taps.
        swipeText.raycastTarget = false;
        Obj("SwipeManager", null, 0, 0).AddComponent<SwipeManager>().testText = swipeText;
        var scroll = Ui("ScrollView", canvas, 150, 600, 200, 300).AddComponent<ScrollRect>();
        // The list is created under the scroll view's object and gets the same ScrollRect as its
        // scrollRect.
        Ui("List", scroll.gameObject, 150, 600, 200, 300).AddComponent<ListController>().scrollRect = scroll;
        Obj("LevelUpEffect", null, 0, 2).AddComponent<LevelUpEffectController>();
    }

    /// <summary>
    /// Places a world object at (x, y, 0). Activation is set last, after the parent and position.
    /// </summary>
    static GameObject Obj(string name, GameObject parent, float x, float y, bool active = true)
    {
        var go = new GameObject(name);
        // With worldPositionStays false the local transform is kept. The next line then overwrites
        // the world position anyway, so the parent's place never moves the child.
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.transform.position = new Vector3(x, y, 0);
        go.SetActive(active);
        return go;
    }

    // A UI object at screen (x,y) of size w×h (the parent's place does not move it).
    static GameObject Ui(string name, GameObject parent, float x, float y, float w, float h, bool active = true)
    {
        // A RectTransform is required before sizeDelta can be set. The cast below relies on it.
        var go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent.transform, false);
        ((RectTransform)go.transform).sizeDelta = new Vector2(w, h);
        go.transform.position = new Vector3(x, y, 0);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Every label is 180×50 and carries a TextMeshProUGUI with the given starting text.
    /// </summary>
    static GameObject Label(string name, GameObject parent, float x, float y, string text)
    {
        var go = Ui(name, parent, x, y, 180, 50);
        go.AddComponent<TextMeshProUGUI>().text = text;
        return go;
    }

    /// <summary>
    /// The parent is always the static canvas, so Build must set canvas before any Panel call.
    /// </summary>
    static GameObject Panel(string name, float x, float y, float w, float h, bool active)
    {
        var go = Ui(name, canvas, x, y, w, h, active);
        go.AddComponent<Image>();
        return go;
    }

    /// <summary>
    /// Every button is 140×100, with an Image that the Button can use as its graphic.
    /// </summary>
    static GameObject Button(string name, GameObject parent, float x, float y, bool active = true)
    {
        var go = Ui(name, parent, x, y, 140, 100, active);
        go.AddComponent<Image>();
        go.AddComponent<Button>();
        return go;
    }

    /// <summary>
    /// Depth defaults to 0.2, so a flat 2D object still has a thin 3D box to hit.
    /// </summary>
    static BoxCollider Box(GameObject go, float w, float h, float d = 0.2f)
    {
        var box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(w, h, d);
        return box;
    }

    /// <summary>
    /// Builds a tear prefab tagged "Tear", tilted about z by angle. It has a 0.1-mass Rigidbody and
    /// a 0.15×0.2 box, and the method returns whatever MakePrefab gives back.
    /// </summary>
    static GameObject Tear(string name, bool isRight, float angle, GameObject blast)
    {
        var tear = Obj(name, null, 0, 0);
        tear.tag = "Tear";
        tear.transform.rotation = Quaternion.Euler(0, 0, angle);
        var controller = tear.AddComponent<TearController>();
        controller.blastEffect = blast;
        controller.isRight = isRight;
        tear.AddComponent<Rigidbody>().mass = 0.1f;
        Box(tear, 0.15f, 0.2f);
        return EngineHost.MakePrefab(tear);
    }

    /// <summary>
    /// Hearts are tagged "GoldenHeart", get a 0.6×0.6 box, and are parented under the given
    /// generator.
    /// </summary>
    static GameObject Heart(string name, GameObject generator, float x, float y)
    {
        var heart = Obj(name, generator, x, y);
        heart.tag = "GoldenHeart";
        Box(heart, 0.6f, 0.6f);
        return heart;
    }
}
