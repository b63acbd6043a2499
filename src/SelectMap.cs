/*
 * Gathers every stage's images and buttons from a chapter hierarchy into flat lists on Awake. On
 * each enable, it unlocks the stages below the saved opened-stage count.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SelectMap : MonoBehaviour {

    public Transform chapterRoot;
    public List<Transform> chapterTr;
    public List<Image> stageNouse;
    public List<Image> stageClear;
    public List<Button> stageButton;

    private void Awake() {
        int cnt = chapterRoot.childCount;

        for (int i = 0; i < cnt; i++) {
            chapterTr.Add(chapterRoot.GetChild(i).gameObject.GetComponent<Transform>());
        }
        // Stages are children 1 to 5 of each chapter's first child, so child 0 is skipped. Within
        // a stage, child 0 gives the clear image and child 2 the stageNouse image. For example,
        // chapter 1 with i = 2 gets index 7.
        for (int j = 0; j < chapterTr.Count; j++) {
            for (int i = 0; i < 5; i++) {
                stageNouse.Add(chapterTr[j].GetChild(0).GetChild(i+1).GetChild(2).gameObject.GetComponent<Image>());
                stageClear.Add(chapterTr[j].GetChild(0).GetChild(i+1).GetChild(0).gameObject.GetComponent<Image>());
                chapterTr[j].GetChild(0).GetChild(i + 1).gameObject.GetComponent<stageButton>().index = j * 5 + i;

                stageButton.Add(chapterTr[j].GetChild(0).GetChild(i + 1).gameObject.GetComponent<Button>());

            }
        }




    }
    private void OnEnable() {
        // 게임 중간에 현재 챕터 바뀔 수 있을지 모르니 사라졌다가 다시 나왔을 때 저장된 스테이지 이미지 보이게
        
        for (int i = 0; i < DataMgr.Instance.gamedata.currentOpenedStage; i++) {
            stageNouse[i].enabled = false;
            stageButton[i].enabled = true;
        }
        // With currentOpenedStage 3, stages 0 to 2 were unlocked above; from stage 3 on, the
        // overlay shows and the Button component is turned off.
        for (int i = DataMgr.Instance.gamedata.currentOpenedStage; i < stageNouse.Count; i++) {
            stageNouse[i].enabled = true;
            stageButton[i].enabled = false;
        }
    }
}
