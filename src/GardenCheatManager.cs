/*
 * Unlocks the garden in a fixed order, then fills it at random. The order is the ground base, then
 * grass, then flowers with their fence, then road and brick. MakeRandomGardenItem advances one
 * stage per call and, from the road-and-brick call on, also turns on a random tree or elemental.
 * CheckOpening advances the same stages without random items.
 */
using System;
using Random = UnityEngine.Random;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class GardenCheatManager : MonoBehaviour
{
    /// <summary>
    /// Stage flags: at most one holds at a time, starting with isNothing; after the third step all
    /// four are false.
    /// </summary>
    private bool isFirstStep = false;
    private bool isSecondStep = false;
    private bool isThirdStep = false;
    private bool isNothing = true;
    /// <summary>
    /// When true, CheckOpening returns without doing anything.
    /// </summary>
    private bool isDone = false;

    public GameObject groundRoot;
    public GameObject groundZero;
    public GameObject treeRoot;
    public GameObject elementalRoot;
    public GameObject[] subObjects;

    public GameObject firstTree;

    public GameObject grassField;
    public GameObject firstGrass;

    public GameObject flowerField;
    public GameObject firstFlower;

    public GameObject flowerFence;
    public GameObject road;
    public GameObject brick;

    public GameObject bear;
    public GameObject bearWater;

    public void MakeRandomGardenItem()
    {
        if (isNothing) {
            OpenTheGarden();
            isNothing = false;
            isFirstStep = true;
        }
        else if (isFirstStep) {
            OpenTheGrassField();
            isFirstStep = false;
            isSecondStep = true;
        }
        else if (isSecondStep) {
            OpenTheFlowerField();
            isSecondStep = false;
            isThirdStep = true;
        }
        else if (isThirdStep) {
            OpenRoadAndBrick();
            isThirdStep = false;
            // The final stage also places a random item in the same call.
            MakeRandomOne();
        }
        else {
            // Once every stage flag is false, each call only adds a random item.
            MakeRandomOne();
        }
    }


    public void CheckOpening()
    {

        if (isDone) { return; }
        if (isNothing) {
            OpenTheGarden();
            isNothing = false;
            isFirstStep = true;
        }
        else if (isFirstStep) {
            OpenTheGrassField();
            isFirstStep = false;
            isSecondStep = true;
        }
        else if (isSecondStep) {
            OpenTheFlowerField();
            isSecondStep = false;
            isThirdStep = true;
        }
        else if (isThirdStep) {
            OpenRoadAndBrick();
            // No random item is placed here, unlike in MakeRandomGardenItem.
            isThirdStep = false;
        }
    }

    // 땅 가꾸기를 시작한다.
    private void OpenTheGarden()
    {
        //groundParent
        foreach (Transform ground in groundRoot.transform) {
            // Only a direct child named GROUND01 is enabled; the other ground children keep their
            // state.
            if (ground.gameObject.name == "GROUND01") {
                ground.gameObject.SetActive(true);
            }
        }

        //subobject
        foreach (GameObject subGo in subObjects) {
            subGo.SetActive(true);
        }

        //groundzero
        groundZero.SetActive(false);

        //곰
        bear.SetActive(true);
        bearWater.SetActive(true);
    }

    public void OpenTheGrassField()
    {
        grassField.SetActive(true);
    }

    public void OpenTheFlowerField()
    {
        flowerField.SetActive(true);
        flowerFence.SetActive(true);
    }

    public void OpenRoadAndBrick()
    {
        road.SetActive(true);
        brick.SetActive(true);
    }

    private void MakeRandomOne()
    {
        // Integer Random.Range excludes the maximum, so roll is 0 to 9: rolls 0 to 8 (nine chances
        // in ten) pick a tree, and 9 picks an elemental.
        int roll = Random.Range(0, 10);
        
        if(roll < 9) { // 나무를 심자.

            // Picks a random slot under treeRoot, then a random tree inside that slot; both levels
            // need at least one child or GetChild fails.
            int treePos = Random.Range(0, treeRoot.transform.GetChildCount());
            GameObject treePosGo = treeRoot.transform.GetChild(treePos).gameObject;
            int treeNum = Random.Range(0, treePosGo.transform.GetChildCount());
            GameObject treeGo = treePosGo.transform.GetChild(treeNum).gameObject;
            
            // A pick that is already active falls back to the first inactive item in scan order,
            // so one item is still added while any remain off.
            if (!treeGo.active) {
                treeGo.SetActive(true);
            }
            else {
                // 처음부터 검색해서 하나라도 비활성화된 나무를 켜자.
                FindChildOffAndOn();
            }
        }

        if (roll == 9) { // elemental을 심자.
            int elementalIndex = Random.Range(0, elementalRoot.transform.GetChildCount());
            GameObject elementalGo = elementalRoot.transform.GetChild(elementalIndex).gameObject;
            if (!elementalGo.active) {
                elementalGo.SetActive(true);
            }
            else {
                FindChildOffAndOn();
            }
        }
    }

    /// <summary>
    /// Scans every tree slot before any elemental, so an elemental roll can end up turning on a
    /// tree; when everything is active, nothing changes.
    /// </summary>
    private void FindChildOffAndOn()
    {
        foreach (Transform treePosGo in treeRoot.transform) {
            foreach (Transform treeGo in treePosGo.transform) {
                if (!treeGo.gameObject.active) { 
                    treeGo.gameObject.SetActive(true);
                    return;
                }
            }
        }

        foreach (Transform elementalGo in elementalRoot.transform) {
            if (!elementalGo.gameObject.active) {
                elementalGo.gameObject.SetActive(true);
                return;
            }
        }
    }
}
