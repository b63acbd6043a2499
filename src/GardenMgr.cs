/*
 * Runs the garden scene. On start it registers itself with the shared data manager, gathers the
 * plants and objects placed under the root transforms into lists and hides them, then shows again
 * the objects that the saved data marks as built. Touches are raycast from the main camera, and
 * the tag of the collider that was hit picks which UI panel opens. Building a plant shows the next
 * hidden child of its kind and colour, advances the saved lot counter for that list and adds
 * garden experience, which can raise the garden level. Production reads three UI slots, rolls a
 * colour and a rarity, and shows the plant at the current lot counter; a coroutine glides the
 * camera rig to a chosen object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using TMPro;

public class GardenMgr : MonoBehaviour {
    #region roots

    /// <summary>
    /// Parent of the placeable objects; the order of its children defines the indices stored in the
    /// saved objeHList and passed to BuildSomthing.
    /// </summary>
    public Transform obje_root;

    /// <summary>
    /// Each kind and colour has its own parent. Its children, in hierarchy order, are the slots
    /// that the lot counters step through, and Initialize copies them into the matching list below.
    /// </summary>
    public Transform tree_green_root;
    public Transform tree_yellow_root;
    public Transform tree_blue_root;
    public Transform tree_red_root;
    /// <summary>
    /// The rare roots pair with slot 4 of the matching lot array (treeLot, grassLot, flowerLot),
    /// while green, yellow, blue and red use slots 0 to 3.
    /// </summary>
    public Transform treeRare_root;

    public Transform grass_green_root;
    public Transform grass_yellow_root;
    public Transform grass_blue_root;
    public Transform grass_red_root;
    public Transform grassRare_root;

    public Transform flower_green_root;
    public Transform flower_yellow_root;
    public Transform flower_blue_root;
    public Transform flower_red_root;
    public Transform flowerRare_root;
    #endregion
    #region object lists
    /// <summary>
    /// Filled from the roots at start by child index, so each list must start empty for list index
    /// i to match child i.
    /// </summary>
    public List<GameObject> tree_green;
    public List<GameObject> tree_yellow;
    public List<GameObject> tree_blue;
    public List<GameObject> tree_red;
    public List<GameObject> tree_rare;

    public List<GameObject> grass_green;
    public List<GameObject> grass_yellow;
    public List<GameObject> grass_blue;
    public List<GameObject> grass_red;
    public List<GameObject> grass_rare;

    public List<GameObject> flower_green;
    public List<GameObject> flower_yellow;
    public List<GameObject> flower_blue;
    public List<GameObject> flower_red;
    public List<GameObject> flower_rare;

    /// <summary>
    /// Saved objeHList values are indices into this list.
    /// </summary>
    public List<GameObject> obje_list;

    public Transform navRootTr;
    /// <summary>
    /// Filled with the children of navRootTr, in order, during Initialize.
    /// </summary>
    public List<Transform> navPosition;

    /// <summary>
    /// Touch rays are cast from this camera.
    /// </summary>
    public Camera mainCam;
    /// <summary>
    /// MoveCamera moves this transform rather than the camera component itself.
    /// </summary>
    public Transform cameraRootTr;
    /// <summary>
    /// Position of the camera rig, captured in Initialize before any move.
    /// </summary>
    Vector3 cameraOriPosition;
    /// <summary>
    /// Distance still left to the target, updated on each MoveCamera step.
    /// </summary>
    float distance;

    #endregion
    /// <summary>
    /// Velocity that Vector3.SmoothDamp reads and writes by ref. As a field, it carries over
    /// between frames and also between separate moves.
    /// </summary>
    Vector3 speed = Vector3.zero;

    private void Awake()
    {
       
    }
    // Start is called before the first frame update
    void Start() {
        // Initialize reads DataMgr.Instance.gamedata, so the saved data must already be loaded
        // when this Start runs.
        DataMgr.Instance.gardenMgr = this;
        DataMgr.Instance.currentState = DataMgr.State.garden;
        UIMgr.Instance.UISET_GardenMode();
        Initialize();
        // The info panel shows with the garden; the house panels are filled as a tap opens them.
        UIMgr.Instance.UISetGardenInfo();
    }

    /// <summary>
    /// Order matters here: every object is hidden first, then the saved indices turn the placed
    /// ones back on, so a child that is not in the save stays hidden.
    /// </summary>
    private void Initialize() {
        for (int i = 0; i < navRootTr.childCount; i++) {
            navPosition.Add(navRootTr.GetChild(i).gameObject.GetComponent<Transform>());
        }
        cameraOriPosition = cameraRootTr.position;
        #region add all in lists

        for (int i = 0; i < tree_green_root.childCount; i++) {
            tree_green.Add(tree_green_root.GetChild(i).gameObject);
            tree_green[i].SetActive(false);
        }
        for (int i = 0; i < tree_yellow_root.childCount; i++) {
            tree_yellow.Add(tree_yellow_root.GetChild(i).gameObject);
            tree_yellow[i].SetActive(false);
        }
        for (int i = 0; i < tree_blue_root.childCount; i++) {
            tree_blue.Add(tree_blue_root.GetChild(i).gameObject);
            tree_blue[i].SetActive(false);
        }
        for (int i = 0; i < tree_red_root.childCount; i++) {
            tree_red.Add(tree_red_root.GetChild(i).gameObject);
            tree_red[i].SetActive(false);
        }
        for (int i = 0; i < treeRare_root.childCount; i++) {
            tree_rare.Add(treeRare_root.GetChild(i).gameObject);
            tree_rare[i].SetActive(false);
        }

        for (int i = 0; i < grass_green_root.childCount; i++) {
            grass_green.Add(grass_green_root.GetChild(i).gameObject);
            grass_green[i].SetActive(false);
        }

        for (int i = 0; i < grass_yellow_root.childCount; i++) {
            grass_yellow.Add(grass_yellow_root.GetChild(i).gameObject);
            grass_yellow[i].SetActive(false);
        }
        for (int i = 0; i < grass_blue_root.childCount; i++) {
            grass_blue.Add(grass_blue_root.GetChild(i).gameObject);
            grass_blue[i].SetActive(false);
        }
        for (int i = 0; i < grass_red_root.childCount; i++) {
            grass_red.Add(grass_red_root.GetChild(i).gameObject);
            grass_red[i].SetActive(false);
        }
        for (int i = 0; i < grassRare_root.childCount; i++) {
            grass_rare.Add(grassRare_root.GetChild(i).gameObject);
            grass_rare[i].SetActive(false);
        }

        for (int i = 0; i < flower_green_root.childCount; i++) {
            flower_green.Add(flower_green_root.GetChild(i).gameObject);
            flower_green[i].SetActive(false);
        }
        for (int i = 0; i < flower_yellow_root.childCount; i++) {
            flower_yellow.Add(flower_yellow_root.GetChild(i).gameObject);
            flower_yellow[i].SetActive(false);
        }
        for (int i = 0; i < flower_blue_root.childCount; i++) {
            flower_blue.Add(flower_blue_root.GetChild(i).gameObject);
            flower_blue[i].SetActive(false);
        }
        for (int i = 0; i < flower_red_root.childCount; i++) {
            flower_red.Add(flower_red_root.GetChild(i).gameObject);
            flower_red[i].SetActive(false);
        }
        for (int i = 0; i < flowerRare_root.childCount; i++) {
            flower_rare.Add(flowerRare_root.GetChild(i).gameObject);
            flower_rare[i].SetActive(false);
        }

        // Unlike the plant loops, this loop hides each child through the transform, so it does not
        // depend on obje_list starting empty.
        for (int i = 0; i < obje_root.childCount; i++) {
            obje_list.Add(obje_root.GetChild(i).gameObject);
            obje_root.GetChild(i).gameObject.SetActive(false);
        }
        #endregion

        // objeHList holds the obje_list indices of built objects. For example, [0, 3] shows the
        // first and fourth child again. An index at or beyond the child count throws.
        for (int i = 0; i < DataMgr.Instance.gamedata.objeHList.Count; i++) {
            obje_list[DataMgr.Instance.gamedata.objeHList[i]].SetActive(true);
        }

        // After a battle win with nothing built yet, the first object is placed without a build.
        // It is shown and index 0 is saved, so later loads restore it through the loop above, and
        // this branch stops firing once the list is non-empty.
        if (DataMgr.Instance.gamedata.battle_win == 1) {
            if (DataMgr.Instance.gamedata.objeHList.Count == 0) {
                obje_list[0].SetActive(true);
                DataMgr.Instance.gamedata.objeHList.Add(0);
            }
        }
    }

    // Update is called once per frame
    void Update() {
        // Only the first touch is read, and only on the frame it begins, so holding or dragging a
        // finger does not trigger it again.
        if (Input.touchCount > 0) {
            if (Input.GetTouch(0).phase == TouchPhase.Began) {
                Debug.Log("Something Hit");
                Ray ray = mainCam.ScreenPointToRay(Input.GetTouch(0).position);
                RaycastHit raycastHit;              
                // Uses the default range and layers; a touch that hits no collider does nothing.
                if (Physics.Raycast(ray, out raycastHit)) {

                    FeedBackTouchObj(raycastHit);
                }
            }
        }
    }

    /// <summary>
    /// Opens the panel that belongs to the tapped collider's tag. The fairy, pet and Pumi panels
    /// also get their content refreshed after they are shown, and tags without a case fall through
    /// to default and do nothing.
    /// </summary>
    private void FeedBackTouchObj(RaycastHit raycastHit) {

        Debug.Log("raycase :" + raycastHit.collider.tag);

        switch (raycastHit.collider.tag) {

            case "NunNaHouse":
                UIMgr.Instance.productUI.SetActive(true);
                break;
            case "FairyHouse":
                UIMgr.Instance.fairyShop.SetActive(true);
                UIMgr.Instance.UISetFairyInfo();
                break;
            case "PetHouse":
                UIMgr.Instance.petShop.SetActive(true);
                UIMgr.Instance.UISetPetInfo();
                break;
            case "NunNa":
                UIMgr.Instance.nunaInfo.SetActive(true);
                break;
            case "Pumi":
                UIMgr.Instance.PoomInfo.SetActive(true);
                UIMgr.Instance.UISetPoomInfo();
                break;
            default:

                break;

        }
    }

    /// <summary>
    /// Places one item. Obje entries are chosen by index directly, while plant types take their
    /// slot from the saved lot counter instead. Experience depends on the type: 150 for a tree, 400
    /// for a rare tree, 50 for grass or a flower, and 150 for rare grass or a rare flower; an
    /// object's experience comes from the data tables. The product panel is closed at the end.
    /// </summary>
    public void BuildSomthing(HierarchyType type, int index) {
        Debug.Log("Build :" + type + ", index :" + index);

        // Reading .material gives this renderer its own material instance, so the alpha change and
        // fade touch only this object. It starts as fully transparent white and fades to opaque
        // over three seconds.
        Renderer meshRenderer = obje_list[index].GetComponent<MeshRenderer>();
        Material material = meshRenderer.material;
        material.color = new Vector4(1f, 1f, 1f, 0f);
        StartCoroutine(FadeTo(material, 1f, 3f));

        
        switch (type) {
            case HierarchyType.tree_green:
                // Lot counter slot 0 points at the next hidden green tree. For example, treeLot[0]
                // = 2 shows tree_green[2], the counter becomes 3 and 150 experience is added; the
                // other colours and the rare slot work the same way.
                EnableGameobject(tree_green[DataMgr.Instance.gamedata.treeLot[0]]);
                DataMgr.Instance.gamedata.treeLot[0]++;                
                GetEXP(150);
                break;
            case HierarchyType.tree_yellow:
                EnableGameobject(tree_yellow[DataMgr.Instance.gamedata.treeLot[1]]);
                DataMgr.Instance.gamedata.treeLot[1]++;
                
                GetEXP(150);
                break;
            case HierarchyType.tree_blue:
                EnableGameobject(tree_blue[DataMgr.Instance.gamedata.treeLot[2]]);
                DataMgr.Instance.gamedata.treeLot[2]++;
                
                GetEXP(150);
                break;
            case HierarchyType.tree_red:
                EnableGameobject(tree_red[DataMgr.Instance.gamedata.treeLot[3]]);
                DataMgr.Instance.gamedata.treeLot[3]++;
                
                GetEXP(150);
                break;
            case HierarchyType.tree_rare:
                EnableGameobject(tree_rare[DataMgr.Instance.gamedata.treeLot[4]]);
                DataMgr.Instance.gamedata.treeLot[4]++;
                
                GetEXP(400);
                break;

            case HierarchyType.grass_green:
                EnableGameobject(grass_green[DataMgr.Instance.gamedata.grassLot[0]]);
                DataMgr.Instance.gamedata.grassLot[0]++;
                
                GetEXP(50);
                break;
            case HierarchyType.grass_yellow:
                EnableGameobject(grass_yellow[DataMgr.Instance.gamedata.grassLot[1]]);
                DataMgr.Instance.gamedata.grassLot[1]++;
                
                GetEXP(50);
                break;
            case HierarchyType.grass_blue:
                EnableGameobject(grass_blue[DataMgr.Instance.gamedata.grassLot[2]]);
                DataMgr.Instance.gamedata.grassLot[2]++;
                
                GetEXP(50);
                break;
            case HierarchyType.grass_red:
                EnableGameobject(grass_red[DataMgr.Instance.gamedata.grassLot[3]]);
                DataMgr.Instance.gamedata.grassLot[3]++;
                
                GetEXP(50);
                break;
            case HierarchyType.grass_rare:
                EnableGameobject(grass_rare[DataMgr.Instance.gamedata.grassLot[4]]);
                DataMgr.Instance.gamedata.grassLot[4]++;
                
                GetEXP(150);
                break;

            case HierarchyType.flower_green:
                EnableGameobject(flower_green[DataMgr.Instance.gamedata.flowerLot[0]]);
                DataMgr.Instance.gamedata.flowerLot[0]++;
                
                GetEXP(50);
                break;
            case HierarchyType.flower_yellow:
                EnableGameobject(flower_yellow[DataMgr.Instance.gamedata.flowerLot[1]]);
                DataMgr.Instance.gamedata.flowerLot[1]++;
                
                GetEXP(50);
                break;
            case HierarchyType.flower_blue:
                EnableGameobject(flower_blue[DataMgr.Instance.gamedata.flowerLot[2]]);
                DataMgr.Instance.gamedata.flowerLot[2]++;
                
                GetEXP(50);
                break;
            case HierarchyType.flower_red:
                EnableGameobject(flower_red[DataMgr.Instance.gamedata.flowerLot[3]]);
                DataMgr.Instance.gamedata.flowerLot[3]++;
                
                GetEXP(50);
                break;
            case HierarchyType.flower_rare:
                EnableGameobject(flower_rare[DataMgr.Instance.gamedata.flowerLot[4]]);
                DataMgr.Instance.gamedata.flowerLot[4]++;
                
                GetEXP(150);
                break;
            case HierarchyType.obje:
                // The index is appended to objeHList, so Initialize shows the object again on the
                // next load.
                EnableGameobject(obje_list[index]);
                DataMgr.Instance.gamedata.objeHList.Add(index);
                // An object's experience takes two lookups: the get_value of the currently
                // selected shop row is the key into objeInfo, and that row's exp field is added.
                // For example, get_value 7 reads objeInfo[7]["exp"].
                int key = (int)DataMgr.Instance.shopInfo[DataMgr.Instance.currentSelecteShopItem_Index]["get_value"];
                
                int objeExp = (int)DataMgr.Instance.objeInfo[key]["exp"];
                GetEXP(objeExp);
                break;
            default:
                break;
        }

        // This runs after every type, including ones with no case, so the product panel closes
        // even when no plant was placed.
        UIMgr.Instance.productUI.SetActive(false);
    }

    
    private void EnableGameobject(GameObject obj) {
        obj.SetActive(true);
    }

    /// <summary>
    /// Adds to the running garden_exp and compares the total with the current level's totalExp row.
    /// The comparison works as a cumulative threshold because garden_exp is never reduced here. At
    /// most one level is gained per call: at level 3 with totalExp 1000 and exp 900, adding 150
    /// gives 1050, so the level becomes 4, and row 4 is checked only on the next call.
    /// </summary>
    public void GetEXP(int exp) {
        DataMgr.Instance.gamedata.garden_exp += exp;
        int value = (int)DataMgr.Instance.gardenInfo[DataMgr.Instance.gamedata.garden_level]["totalExp"];
        if (DataMgr.Instance.gamedata.garden_exp >= value) {
            DataMgr.Instance.gamedata.garden_level++;
            // The level is held at 20, so gardenInfo needs a row at index 20. At the cap, any call
            // whose total meets that row still runs the level-up hook with level 20.
            if (DataMgr.Instance.gamedata.garden_level >= 20) {
                DataMgr.Instance.gamedata.garden_level = 20;
            }
            Debug.Log("level up :" + DataMgr.Instance.gamedata.garden_level);
            GardenLevelUP(DataMgr.Instance.gamedata.garden_level);
        }
    }
    private void GardenLevelUP(int level) {
    }

    /// <summary>
    /// Moves alpha from the material's current value to targetOpacity over duration seconds, once
    /// per frame. For example, with start 0, target 1 and duration 3, at t = 1.5 the blend is 0.5
    /// and alpha is 0.5. The clamp makes the last step land exactly on the target even when t
    /// overshoots. The colour is captured once, so RGB changes made to the material during the fade
    /// are overwritten.
    /// </summary>
    IEnumerator FadeTo(Material material, float targetOpacity, float duration) {
        Color color = material.color;
        float startOpacity = color.a;
        float t = 0;
        while (t < duration) {
            t += Time.deltaTime;
            float blend = Mathf.Clamp01(t / duration);
            color.a = Mathf.Lerp(startOpacity, targetOpacity, blend);
            material.color = color;
            yield return null;
        }
    }

    /// <summary>
    /// Reads the seed from slot 0 and two colours from slots 1 and 2 of productPanelTr. A slot with
    /// no child shows the 'not ready' notice; a child must hold a DragAndDropItem.
    /// </summary>
    public void StartProduction() {
        // All three slots are checked before returning, so the notice shows once however many
        // slots are empty, and the starting values below are never passed on.
        bool canProduct = true;
        DragItemType seed = DragItemType.attackSkill_Ready;
        ColorType firstColor = ColorType.green;
        ColorType secondColor = ColorType.green;

        if (UIMgr.Instance.productPanelTr.GetChild(0).childCount > 0) {
            seed = UIMgr.Instance.productPanelTr.GetChild(0).GetChild(0).gameObject.GetComponent<DragAndDropItem>().type;
        } else {
            canProduct = false;
        }
        if (UIMgr.Instance.productPanelTr.GetChild(1).childCount > 0) {
            firstColor = UIMgr.Instance.productPanelTr.GetChild(1).GetChild(0).gameObject.GetComponent<DragAndDropItem>().colorType;
        } else {
            canProduct = false;
        }
        if (UIMgr.Instance.productPanelTr.GetChild(2).childCount > 0) {
            secondColor = UIMgr.Instance.productPanelTr.GetChild(2).GetChild(0).gameObject.GetComponent<DragAndDropItem>().colorType;
        } else {
            canProduct = false;
        }

        if (!canProduct) {
            Debug.Log("can not product, slot not setted . ");
            UIMgr.Instance.PopUPNotice00("재료가 준비되지 않았다.");
            return;
        }

        // Random.Range with ints excludes the upper bound, so ranNum is 0 to 99. Values 0 to 30
        // (31%) use the first colour, 31 to 60 (30%) the second, and 61 to 99 (39%) a random plain
        // colour.
        int ranNum = UnityEngine.Random.Range(0, 100);//random
        if (ranNum <= 30) {

            // When the chosen slot holds rainbow, rareRoll 0 to 49 (a 50% chance) gives a rare
            // plant; otherwise the slot's colour is passed with isRare false.
            if (firstColor == ColorType.rainbow) {
                int rareRoll = Random.Range(0, 100);
                if (rareRoll < 50) {
                    GenerateGardenPlant(seed, ColorType.rainbow, true);
                } else {
                    GenerateGardenPlant(seed, firstColor, false);
                }
            } else {
                GenerateGardenPlant(seed, firstColor, false);
            }

        } else if (ranNum > 30 && ranNum <= 60) {
            if (secondColor == ColorType.rainbow) {
                int rareRoll = Random.Range(0, 100);
                if (rareRoll < 50) {
                    GenerateGardenPlant(seed, ColorType.rainbow, true);
                } else {
                    GenerateGardenPlant(seed, secondColor, false);
                }
            } else {
                GenerateGardenPlant(seed, secondColor, false);
            }
        } else {
            // colorRoll 0 to 25 gives green (26%), 26 to 50 yellow (25%), 51 to 75 blue (25%) and
            // 76 to 99 red (24%). This branch never yields a rare plant.
            int colorRoll = Random.Range(0, 100);
            if (colorRoll <= 25) {
                GenerateGardenPlant(seed, ColorType.green, false);
            } else if (colorRoll > 25 && colorRoll <= 50) {
                GenerateGardenPlant(seed, ColorType.yellow, false);
            } else if (colorRoll > 50 && colorRoll <= 75) {
                GenerateGardenPlant(seed, ColorType.blue, false);
            } else {
                GenerateGardenPlant(seed, ColorType.red, false);
            }
        }
    }

    /// <summary>
    /// Shows the plant at the current lot counter for the seed's kind and, when not rare, its
    /// colour. A counter at or past the list's count means no slot is left for that counter, so a
    /// notice is shown and nothing changes. The child is reached through the root rather than the
    /// list; both hold the same order because Initialize builds the lists from the children. Seed
    /// types and colours without a case do nothing.
    /// </summary>
    public void GenerateGardenPlant(DragItemType product, ColorType color, bool isRare) {
        switch (product) {
            case DragItemType.seed_tree:
                // Declared in the first case, tmp_index is scoped to the whole switch block, so
                // the grass and flower cases assign and reuse it.
                int tmp_index;
                if (isRare) {
                    tmp_index = DataMgr.Instance.gamedata.treeLot[4];
                    if (tmp_index >= tree_rare.Count) {
                        UIMgr.Instance.PopUPNotice00("can not procuct item, rare item count over it. ");
                        return;
                    } else {
                        treeRare_root.GetChild(tmp_index).gameObject.SetActive(true);
                    }
                } else {
                    switch (color) {
                        case ColorType.green:
                            tmp_index = DataMgr.Instance.gamedata.treeLot[0];
                            // For example, treeLot[0] = 4 with four green trees gives 4 >= 4, so
                            // the notice shows and the method returns.
                            if (tmp_index >= tree_green.Count) {
                                UIMgr.Instance.PopUPNotice00("can not procuct item, rare item count over it. ");
                                return;
                            } else {
                                tree_green_root.GetChild(tmp_index).gameObject.SetActive(true);
                            }
                            break;
                        case ColorType.yellow:
                            tmp_index = DataMgr.Instance.gamedata.treeLot[1];
                            if (tmp_index >= tree_yellow.Count) {
                                UIMgr.Instance.PopUPNotice00("can not procuct item, rare item count over it. ");
                                return;
                            } else {
                                tree_yellow_root.GetChild(tmp_index).gameObject.SetActive(true);
                            }
                            break;
                        case ColorType.blue:
                            tmp_index = DataMgr.Instance.gamedata.treeLot[2];
                            if (tmp_index >= tree_blue.Count) {
                                UIMgr.Instance.PopUPNotice00("can not procuct item, rare item count over it. ");
                                return;
                            } else {
                                tree_blue_root.GetChild(tmp_index).gameObject.SetActive(true);
                            }
                            break;
                        case ColorType.red:
                            tmp_index = DataMgr.Instance.gamedata.treeLot[3];
                            if (tmp_index >= tree_red.Count) {
                                UIMgr.Instance.PopUPNotice00("can not procuct item, rare item count over it. ");
                                return;
                            } else {
                                tree_red_root.GetChild(tmp_index).gameObject.SetActive(true);
                            }
                            break;
                        default:
                            break;
                    }
                }
                break;
            case DragItemType.seed_grass:
                if (isRare) {
                    tmp_index = DataMgr.Instance.gamedata.grassLot[4];
                    if (tmp_index >= grass_rare.Count) {
                        UIMgr.Instance.PopUPNotice00("can not procuct item, rare item count over it. ");
                        return;
                    } else {
                        grassRare_root.GetChild(tmp_index).gameObject.SetActive(true);
                    }
                } else {
                    switch (color) {
                        case ColorType.green:
                            tmp_index = DataMgr.Instance.gamedata.grassLot[0];
                            if (tmp_index >= grass_green.Count) {
                                UIMgr.Instance.PopUPNotice00("can not procuct item, rare item count over it. ");
                                return;
                            } else {
                                grass_green_root.GetChild(tmp_index).gameObject.SetActive(true);
                            }
                            break;
                        case ColorType.yellow:
                            tmp_index = DataMgr.Instance.gamedata.grassLot[1];
                            if (tmp_index >= grass_yellow.Count) {
                                UIMgr.Instance.PopUPNotice00("can not procuct item, rare item count over it. ");
                                return;
                            } else {
                                grass_yellow_root.GetChild(tmp_index).gameObject.SetActive(true);
                            }
                            break;
                        case ColorType.blue:
                            tmp_index = DataMgr.Instance.gamedata.grassLot[2];
                            if (tmp_index >= grass_blue.Count) {
                                UIMgr.Instance.PopUPNotice00("can not procuct item, rare item count over it. ");
                                return;
                            } else {
                                grass_blue_root.GetChild(tmp_index).gameObject.SetActive(true);
                            }
                            break;
                        case ColorType.red:
                            tmp_index = DataMgr.Instance.gamedata.grassLot[3];
                            if (tmp_index >= grass_red.Count) {
                                UIMgr.Instance.PopUPNotice00("can not procuct item, rare item count over it. ");
                                return;
                            } else {
                                grass_red_root.GetChild(tmp_index).gameObject.SetActive(true);
                            }
                            break;
                        default:
                            break;
                    }
                }
                break;
            case DragItemType.seed_flower:
                if (isRare) {
                    tmp_index = DataMgr.Instance.gamedata.flowerLot[4];
                    if (tmp_index >= flower_rare.Count) {
                        UIMgr.Instance.PopUPNotice00("can not procuct item, rare item count over it. ");
                        return;
                    } else {
                        flowerRare_root.GetChild(tmp_index).gameObject.SetActive(true);
                    }
                } else {
                    switch (color) {
                        case ColorType.green:
                            tmp_index = DataMgr.Instance.gamedata.flowerLot[0];
                            if (tmp_index >= flower_green.Count) {
                                UIMgr.Instance.PopUPNotice00("can not procuct item, rare item count over it. ");
                                return;
                            } else {
                                flower_green_root.GetChild(tmp_index).gameObject.SetActive(true);
                            }
                            break;
                        case ColorType.yellow:
                            tmp_index = DataMgr.Instance.gamedata.flowerLot[1];
                            if (tmp_index >= flower_yellow.Count) {
                                UIMgr.Instance.PopUPNotice00("can not procuct item, rare item count over it. ");
                                return;
                            } else {
                                flower_yellow_root.GetChild(tmp_index).gameObject.SetActive(true);
                            }
                            break;
                        case ColorType.blue:
                            tmp_index = DataMgr.Instance.gamedata.flowerLot[2];
                            if (tmp_index >= flower_blue.Count) {
                                UIMgr.Instance.PopUPNotice00("can not procuct item, rare item count over it. ");
                                return;
                            } else {
                                flower_blue_root.GetChild(tmp_index).gameObject.SetActive(true);
                            }
                            break;
                        case ColorType.red:
                            tmp_index = DataMgr.Instance.gamedata.flowerLot[3];
                            if (tmp_index >= flower_red.Count) {
                                UIMgr.Instance.PopUPNotice00("can not procuct item, rare item count over it. ");
                                return;
                            } else {
                                flower_red_root.GetChild(tmp_index).gameObject.SetActive(true);
                            }
                            break;
                        default:
                            break;
                    }
                }
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Starts MoveCamera by name, which lets the coroutine stop itself by the same name. The
    /// target's position is read once, so the camera does not follow a target that moves
    /// afterwards.
    /// </summary>
    public void ViewObje(GameObject target) {
        StartCoroutine("MoveCamera", target.GetComponent<Transform>().position);
    }
    IEnumerator MoveCamera(Vector3 targetposition) {
        Debug.Log("이동 시작 ");
        while (true) {
            // Waits for the end of each frame, then SmoothDamp eases the rig toward the target
            // over roughly 0.5 s, using the shared speed field as velocity.
            yield return new WaitForEndOfFrame();
            cameraRootTr.position = Vector3.SmoothDamp(cameraRootTr.position, targetposition, ref speed, 0.5f);
            Debug.Log(cameraRootTr.position);
            distance = Vector3.Distance(cameraRootTr.position, targetposition);
            // Within 0.1 units the move stops. Stopping by name halts every MoveCamera running on
            // this behaviour, including ones started by other ViewObje calls.
            if (distance < 0.1f) {
                Debug.Log("stop");
                StopCoroutine("MoveCamera");
            }
        }
    }
}
