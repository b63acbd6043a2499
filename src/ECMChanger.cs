/*
 * Drives an elf browsing screen. Arrow handlers step a base index through elfManager.elfs and an
 * extra index through that elf's variants. Each step then updates the name and image, the selected
 * index in ElfCostumeManager, which render cameras are active, and the arrow buttons. Base cameras
 * live in renderCameras and variant cameras under extraRenderCameras; their branches switch
 * between each elf's saved layer and "others" so that only the shown object keeps its own layer.
 * When the shown branch is inactive in the hierarchy, virtual mode moves it onto the "virtual"
 * layer and activates it until ExitVirtualMode undoes this.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;

public class ECMChanger : MonoBehaviour
{
    /// <summary>
    /// Position in elfManager.elfs, held between 0 and the last elf by IncreaseIndex and
    /// DecreaseIndex.
    /// </summary>
    public int currentIndex;
    /// <summary>
    /// 0 means the base elf; a value of 1 or more picks child currentExtraIndex - 1 under
    /// extraRenderCameras[currentIndex].
    /// </summary>
    public int currentExtraIndex;

    public ElfCostumeManager elfCostumeManager;
    public ElfUIManager uiManager;
    public ElfManager elfManager;

    public Camera[] renderCameras;

    /// <summary>
    /// Indexed like renderCameras; each entry's children are the variants of that elf.
    /// </summary>
    public GameObject[] extraRenderCameras;

    /// <summary>
    /// Last base camera whose branch was given back its saved layer.
    /// </summary>
    public GameObject tempRenderCamera;
    /// <summary>
    /// Last activated variant camera; SetExtraCameraChildLayerOthers sends its parent's subtree
    /// back to "others" before another variant is shown.
    /// </summary>
    public GameObject tempExtraRenderCamera;

    /// <summary>
    /// Layer each base camera had at Start, used to restore branches moved to "others" or
    /// "virtual".
    /// </summary>
    public int[] originalLayerNumbers;

    /// <summary>
    /// Object currently in virtual mode, or null when there is none; ExitVirtualMode needs it
    /// non-null.
    /// </summary>
    public GameObject virtualGameObject;
    /// <summary>
    /// Root layer of virtualGameObject before it entered virtual mode, applied to its whole subtree
    /// on exit.
    /// </summary>
    public int targetOriginalLayer;


    // Start is called before the first frame update
    void Start()
    {
        // The size is fixed at ten, so renderCameras must hold at least ten cameras or the loop
        // throws.
        originalLayerNumbers = new int[10];

        for (int i = 0; i < originalLayerNumbers.Length; i++)
        {
            originalLayerNumbers[i] = renderCameras[i].gameObject.layer; 
        }
    }


    /// <summary>
    /// The index moves first and the combined selected index is derived from it;
    /// SetTheNextExtraRenderCamera then decides, through NeedExtraOn, by comparing that value with
    /// currentIndex.
    /// </summary>
    public void ChangeToNextExtra()
    {
        IncreaseExraIndex();
        AssignSelectedElfIndexWithCombinedIndex();
        SetTheElfBaseInfo();
        SetTheNextExtraRenderCamera();
        CheckExtraArrow();
    }

    public void ChangeToPrevExtra()
    {
        DecreaseExraIndex();
        AssignSelectedElfIndexWithCombinedIndex();
        SetTheElfBaseInfo();
        // When the index is back at 0, this restores the base camera instead of a variant.
        SetThePrevExtraRenderCamera();
        CheckExtraArrow();
    }

    /// <summary>
    /// Encodes elf and variant in one number. currentIndex 3 with variant 2 gives 302; at elf 0 the
    /// result is negative, so variant 2 gives -102 rather than 2. With variant 0 the result is just
    /// currentIndex.
    /// </summary>
    private void AssignSelectedElfIndexWithCombinedIndex()
    {
        if(currentExtraIndex >= 1)
        {
            if (currentIndex >= 1)
            {
                elfCostumeManager.selectedElfIndex = 100 * currentIndex + currentExtraIndex;
            }
            else
            {
                elfCostumeManager.selectedElfIndex = -100 - currentExtraIndex;

            }
        }
        else
        {
            elfCostumeManager.selectedElfIndex = currentIndex;
        }

        Debug.Log("selectedElfIndex 확인 = " + elfCostumeManager.selectedElfIndex);
    }


    private void IncreaseExraIndex()
    {
        currentExtraIndex++;

        // Steps back past the end: with an elfNumbers entry of 3, the index stays within 0 to 2.
        if (currentExtraIndex >= elfManager.mgrManager.elfNumbers[currentIndex])
        {
            currentExtraIndex--;
            return;
        }
    }

    private void DecreaseExraIndex()
    {
        currentExtraIndex--;

        // Undoes the step so the index never goes below 0.
        if (currentExtraIndex < 0)
        {
            currentExtraIndex++;
            return;
        }
    }


    public void ChangeECMToNext()
    {
        // ResetExtraThings leaves virtual mode, clears the variant and sets selectedElfIndex to
        // the current index, which is then stepped by one after IncreaseIndex.
        ResetExtraThings();
        IncreaseIndex();

        elfCostumeManager.selectedElfIndex = elfCostumeManager.selectedElfIndex + 1;

        SetTheElfBaseInfo();
        SetTheRenderCamera();

        CheckArrow();
        CheckExtraArrow();
    }

    public void ChangeECMToPrev()
    {
        ResetExtraThings();
        DecreaseIndex();

        elfCostumeManager.selectedElfIndex = elfCostumeManager.selectedElfIndex - 1;

        SetTheElfBaseInfo();
        SetTheRenderCamera();

        CheckArrow();
        CheckExtraArrow();
    }


    private void IncreaseIndex()
    {
        currentIndex++;

        if(currentIndex >= elfManager.elfs.Length)
        {
            currentIndex--;
            return;
        }
    }

    private void DecreaseIndex()
    {
        currentIndex--;

        if (currentIndex < 0)
        {
            currentIndex++;
            return;
        }
    }

    public void SetTheElfBaseInfo()
    {
        uiManager.elfName.text = elfManager.elfs[currentIndex].elfName;
        uiManager.elfImage.sprite = uiManager.elfsOffImages[currentIndex];
    }

    /// <summary>
    /// The camera is activated only when its elf is on, but its grandparent branch always gets the
    /// saved layer back. Virtual mode is entered on that grandparent when the camera's parent is
    /// inactive and no variant is selected.
    /// </summary>
    public void SetTheRenderCamera()
    {
        if (elfManager.elfs[currentIndex].elfIsOn)
        {
            renderCameras[currentIndex].gameObject.SetActive(true);
        }

        tempRenderCamera = renderCameras[currentIndex].gameObject;
        ChangeLayersRecursively(tempRenderCamera.transform.parent.transform.parent, originalLayerNumbers[currentIndex]);

        elfCostumeManager.CheckSelectedElfONOFf();
        SetOffOtherCameras();


        if (elfManager.elfs[currentIndex].elfIsOn && !CheckIsParentObjectOn(renderCameras[currentIndex].transform.parent.gameObject) && !elfCostumeManager.IsExtraElfSelected())
        {
            EnterVirtualMode(renderCameras[currentIndex].transform.parent.transform.parent.gameObject);
        }
        
    }

    public void SetTheNextExtraRenderCamera()
    {
        if(virtualGameObject != null)
        {
            ExitVirtualMode();
        }

        // True whenever a variant index was encoded, since values like 302 or -102 never equal
        // currentIndex.
        if (NeedExtraOn())
        {
            // The base camera goes off and its branch moves to "others" before the variant is
            // shown.
            SetOriginalOff();
            SetTheExtraCameraOn();
            SetOtherExtraCameraOff();
        }
    }

    /// <summary>
    /// Virtual mode is left before the variant index is cleared, so ExitVirtualMode still restores
    /// the object it recorded.
    /// </summary>
    public void ResetExtraThings()
    {
        if (virtualGameObject != null)
        {
            ExitVirtualMode();
        }

        currentExtraIndex = 0;
        RevertOriginalSelectedElfIndex();
        // Uses currentIndex at call time; in ChangeECMToNext this runs before IncreaseIndex, so it
        // switches off the variants of the elf being left.
        SetAllExtraCameraOff();
    }

    private void RevertOriginalSelectedElfIndex()
    {
        elfCostumeManager.selectedElfIndex = currentIndex;
    }

    public void SetThePrevExtraRenderCamera()
    {
        if (virtualGameObject != null)
        {
            ExitVirtualMode();
        }

        if (currentExtraIndex == 0)
        {
            SetOriginalOn();
            SetAllExtraCameraOff();
        }
        else
        {
            SetTheExtraCameraOn();
            SetOtherExtraCameraOff();
        }
    }

    private void SetOtherExtraCameraOff()
    {
        // Child i holds variant i + 1, so the current variant's child is skipped; the object
        // switched is each variant's child at slot 9.
        for (int i = 0; i < extraRenderCameras[currentIndex].transform.GetChildCount(); i++)
        {
            if(i == currentExtraIndex - 1)
            {
                continue;
            }

            extraRenderCameras[currentIndex].transform.GetChild(i).GetChild(9).gameObject.SetActive(false);
        }
    }

    private void SetAllExtraCameraOff()
    {
        // The previous variant's subtree goes back to "others" first.
        SetExtraCameraChildLayerOthers();

        for (int i = 0; i < extraRenderCameras[currentIndex].transform.GetChildCount(); i++)
        {
            extraRenderCameras[currentIndex].transform.GetChild(i).GetChild(9).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Needs currentExtraIndex of at least 1; at 0, GetChild(-1) throws.
    /// </summary>
    private void SetTheExtraCameraOn()
    {
        SetExtraCameraChildLayerOthers();

        Debug.Log("currentExtraIndex 확인요 " + currentExtraIndex);

        extraRenderCameras[currentIndex].transform.GetChild(currentExtraIndex - 1).GetChild(9).gameObject.SetActive(true);
        tempExtraRenderCamera = extraRenderCameras[currentIndex].transform.GetChild(currentExtraIndex - 1).GetChild(9).gameObject;

        // Only the chosen variant gets the elf's saved layer; earlier variants were just moved to
        // "others".
        ChangeLayersRecursively(tempExtraRenderCamera.transform.parent, originalLayerNumbers[currentIndex]);

        // An inactive variant is shown through virtual mode instead.
        if (!CheckIsParentObjectOn(extraRenderCameras[currentIndex].transform.GetChild(currentExtraIndex - 1).gameObject))
        {
            EnterVirtualMode(extraRenderCameras[currentIndex].transform.GetChild(currentExtraIndex - 1).gameObject);
        }
    }

    private void SetOriginalOff()
    {
        renderCameras[currentIndex].gameObject.SetActive(false);
        // Only the camera's parent subtree goes to "others", while SetTheRenderCamera restores the
        // grandparent's subtree.
        ChangeLayersRecursively(renderCameras[currentIndex].gameObject.transform.parent, "others");
    }

    private void SetOriginalOn()
    {
        renderCameras[currentIndex].gameObject.SetActive(true);
        tempRenderCamera = renderCameras[currentIndex].gameObject;
        ChangeLayersRecursively(tempRenderCamera.transform.parent, originalLayerNumbers[currentIndex]);
        // Checks the parent but enters virtual mode on the grandparent, as SetTheRenderCamera
        // does.
        if (!CheckIsParentObjectOn(renderCameras[currentIndex].transform.parent.gameObject))
        {
            EnterVirtualMode(renderCameras[currentIndex].transform.parent.transform.parent.gameObject);
        }
    }


    private bool NeedExtraOn()
    {
        return elfCostumeManager.selectedElfIndex != currentIndex;
    }

    private void SetOffOtherCameras()
    {
        // Every base camera except the current one is deactivated, whatever its elf's on state.
        for (int i = 0; i < renderCameras.Length; i++)
        {
            if (i == currentIndex)
            {
                continue;
            }

            renderCameras[i].gameObject.SetActive(false);
        }
    }



    public void CheckArrow()
    {
        if(currentIndex == 0)
        {
            uiManager.leftArrow.SetActive(false);
        }
        else
        {
            uiManager.leftArrow.SetActive(true);
        }

        if(currentIndex == elfManager.elfs.Length - 1)
        {
            uiManager.rightArrow.SetActive(false);
        }
        else
        {
            uiManager.rightArrow.SetActive(true);
        }
    }

    public void ResetArrow()
    {
        uiManager.elfExtraLeftArrow.SetActive(false);
        uiManager.elfExtraRightArrow.SetActive(false);
    }


    public void CheckExtraArrow()
    {
        uiManager.elfExtraLeftArrow.SetActive(currentExtraIndex > 0);
        // With an elfNumbers entry of 3: at variant 0 only the right arrow shows, at 1 both show,
        // and at 2 only the left shows.
        uiManager.elfExtraRightArrow.SetActive(currentExtraIndex + 1 < elfManager.mgrManager.elfNumbers[currentIndex]);
    }


    public void SwitchElfNumInfo()
    {
        
    }

    /// <summary>
    /// True when the current elf is on.
    /// </summary>
    public bool CheckNeedDisplayElfNum()
    {
        return elfManager.elfs[currentIndex].elfIsOn;
    }

    /// <summary>
    /// Depth-first: the given object and every descendant get the same layer, so any per-child
    /// layers are lost.
    /// </summary>
    public void ChangeLayersRecursively(Transform trans, int layer)
    {

        trans.gameObject.layer = layer;

        foreach (Transform child in trans)
        {
            ChangeLayersRecursively(child, layer);
        }
    }

    /// <summary>
    /// Same walk, resolving the name with LayerMask.NameToLayer at each object.
    /// </summary>
    public void ChangeLayersRecursively(Transform trans, string name)
    {

        trans.gameObject.layer = LayerMask.NameToLayer(name);

        foreach (Transform child in trans)
        {
            ChangeLayersRecursively(child, name);
        }
    }


    /// <summary>
    /// Does nothing until a variant camera has been shown once.
    /// </summary>
    public void SetExtraCameraChildLayerOthers()
    {
        if(tempExtraRenderCamera != null)
        {
            ChangeLayersRecursively(tempExtraRenderCamera.transform.parent, "others");
        }
    }

    public bool CheckIsParentObjectOn(GameObject parentObject)
    {
        Debug.Log("부모 오브젝트 확인 = " + parentObject.gameObject.activeInHierarchy);

        return parentObject.gameObject.activeInHierarchy;       
    }


    /// <summary>
    /// Only the target's own layer is recorded and only one target is kept, so the extra-camera
    /// methods exit any current virtual object first. The camera at child 2, child 1 is limited to
    /// the "virtual" layer, then the target is activated even if it was off.
    /// </summary>
    public void EnterVirtualMode(GameObject targetObject)
    {
        Debug.Log("EnterVirtualMode 체크");

        targetOriginalLayer = targetObject.layer;

        ChangeLayersRecursively(targetObject.transform, "virtual");
        targetObject.transform.GetChild(2).GetChild(1).gameObject.GetComponent<Camera>().cullingMask = LayerMask.GetMask("virtual");

   
        targetObject.SetActive(true);
        virtualGameObject = targetObject;
    }

    public void ExitVirtualMode()
    {
        // Every object in the subtree returns to the one recorded layer, and the camera is limited
        // to that layer alone before the target is deactivated.
        ChangeLayersRecursively(virtualGameObject.transform, targetOriginalLayer);
        virtualGameObject.transform.GetChild(2).GetChild(1).gameObject.GetComponent<Camera>().cullingMask = LayerMask.GetMask(LayerMask.LayerToName(targetOriginalLayer));

        virtualGameObject.SetActive(false);

        virtualGameObject = null;
    }

    /// <summary>
    /// Drops the reference without restoring layers, culling mask or active state.
    /// </summary>
    public void DisconnectVirtualLink()
    {
        virtualGameObject = null;
    }






    /// <summary>
    /// The variant takes precedence, and the base is checked only when no variant is selected; the
    /// variant branch needs currentExtraIndex of at least 1.
    /// </summary>
    public void CheckCurrentCamera()
    {

        if (elfCostumeManager.IsExtraElfSelected() && !CheckIsParentObjectOn(extraRenderCameras[currentIndex].transform.GetChild(currentExtraIndex - 1).gameObject))
        {
            EnterVirtualMode(extraRenderCameras[currentIndex].transform.GetChild(currentExtraIndex - 1).gameObject);
        }
        else if (elfManager.elfs[currentIndex].elfIsOn && !CheckIsParentObjectOn(renderCameras[currentIndex].transform.parent.gameObject))
        {
            EnterVirtualMode(renderCameras[currentIndex].transform.parent.transform.parent.gameObject);
        }
    }


    /// <summary>
    /// When a virtual object is already active, SetTheExtraCameraOn is skipped so the variant's
    /// layers and virtual state are kept; only its camera is switched on.
    /// </summary>
    public void CheckExtraModeFromMain()
    {
        if(NeedExtraOn())
        {
            if(virtualGameObject == null)
            {
                SetOriginalOff();
                SetTheExtraCameraOn();
                SetOtherExtraCameraOff();
            }
            else
            {
                SetOriginalOff();
                SetOtherExtraCameraOff();
                SetExtraCameraOn();
            }
        }
    }

    /// <summary>
    /// Delegates entirely to mgrManager.OriginalElfRest.
    /// </summary>
    private void SetOriginalAllOff()
    {
        elfManager.mgrManager.OriginalElfRest();
    }

    private void SetExtraCameraOn()
    {
        extraRenderCameras[currentIndex].transform.GetChild(currentExtraIndex - 1).GetChild(9).gameObject.SetActive(true);
    }
}
