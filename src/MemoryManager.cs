/*
 * Shows memory pictures one at a time from the chapter after the highest growth stage reached,
 * picking a random picture not yet seen and marking it seen. GetNextNoonaGrowthLevel supplies the
 * chapter number, and results 1 to 4 select the chapter 2 to 5 sprite and flag arrays; any other
 * result makes both public entry points do nothing. On a first load Start sizes each flag array to
 * its sprite array. One second later the saved flags are loaded through the memory data manager,
 * which replaces these arrays with its own when a save file exists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using static Util;

public class MemoryManager : MonoBehaviour
{
    public StoryDirector storyDirector;
    public NoonaManager noonaManager;
    public CryDataTest main;

    public Sprite[] chapter2;
    public Sprite[] chapter3;
    public Sprite[] chapter4;
    public Sprite[] chapter5;

    public bool[] chapter2Watched;
    public bool[] chapter3Watched;
    public bool[] chapter4Watched;
    public bool[] chapter5Watched;

    /// <summary>
    /// Holds every growth index found set; this class only adds entries, so the highest index can
    /// never go down between calls.
    /// </summary>
    public HashSet<int> chapterIndexIsNotWatchedYet;

    private void Start()
    {
        if (IsFirstMemoryLoad())
        {
            chapterIndexIsNotWatchedYet = new HashSet<int>();

            chapter2Watched = new bool[chapter2.Length];
            chapter3Watched = new bool[chapter3.Length];
            chapter4Watched = new bool[chapter4.Length];
            chapter5Watched = new bool[chapter5.Length];

            PlayerPrefs.SetString("IsFirstDecoLoad", "true");
        }

        StartCoroutine(LoadTrick());

    }

    IEnumerator LoadTrick()
    {
        yield return new WaitForSeconds(1f);
        CryDataTest.Instance.dataManager.memoryDataManager.MemoryDataLoad();
    }

    public bool CheckNextChapterAllWatched()
    {
        bool isAllWatchedForNextChapter = false;

        switch (GetNextNoonaGrowthLevel())
        {
            case 1:
                isAllWatchedForNextChapter = IsAllChapterWatched(chapter2Watched);
                break;
            case 2:
                isAllWatchedForNextChapter = IsAllChapterWatched(chapter3Watched);
                break;
            case 3:
                isAllWatchedForNextChapter = IsAllChapterWatched(chapter4Watched);
                break;
            case 4:
                isAllWatchedForNextChapter = IsAllChapterWatched(chapter5Watched);
                break;
        }

        return isAllWatchedForNextChapter;

    }

    public void ShowNextChapterMemory()
    {
        int nextChapter = GetNextNoonaGrowthLevel();

        switch (nextChapter)
        {
            case 1:
                StartMemory(chapter2, chapter2Watched);
                break;
            case 2:
                StartMemory(chapter3, chapter3Watched);
                break;
            case 3:
                StartMemory(chapter4, chapter4Watched);
                break;
            case 4:
                StartMemory(chapter5, chapter5Watched);
                break;

        }
        Debug.Log("다음으로 볼 챕터는 " + nextChapter);

    }

    void StartMemory(Sprite[] chapter, bool[] chapterWatched)
    {
        // An empty flag array also counts as all watched, so a chapter with no pictures shows
        // nothing.
        if (IsAllChapterWatched(chapterWatched))
        {
            return;
        }

        int pictureIndex = 0;

        pictureIndex = GetUnwatchedPictureIndex(chapter, chapterWatched);

        Debug.Log("안본 넘버 확인" + pictureIndex);

        storyDirector.HintFadeIn(chapter[pictureIndex]);
        // The picture is marked only after it is shown; when this array is shared with the memory
        // data manager, the flag reaches the file through RefreshMemoryData followed by
        // SaveMemoryData.
        chapterWatched[pictureIndex] = true;
    }

    bool IsAllChapterWatched(bool[] chapterWatched)
    {
        int count = 0;

        for (int i = 0; i < chapterWatched.Length; i++)
        {
            if (chapterWatched[i])
            {
                count++;
            }
        }

        return count == chapterWatched.Length;
    }

    int GetUnwatchedPictureIndex(Sprite[] chapter, bool[] chapterWatched)
    {
        int pictureIndex = 0;
        // The int overload of Random.RandomRange excludes the upper bound, giving an index from 0
        // to Length - 1.
        pictureIndex = UnityEngine.Random.RandomRange(0, chapter.Length);
        GetRandomNumNotWatched(ref pictureIndex, chapter, chapterWatched);
        return pictureIndex;
    }

    /// <summary>
    /// Makes up to three rerolls, each only while the current pick is watched, then a fallback
    /// scan. StartMemory has already ruled out an all-watched chapter, so the scan always finds an
    /// unwatched index when the sprite and flag arrays have the same length.
    /// </summary>
    void GetRandomNumNotWatched(ref int pictureIndex, Sprite[] chapter, bool[] chapterWatched)
    {
        for (int i = 0; i < 3; i++)
        {
            CheckRandomNum(ref pictureIndex, chapter, chapterWatched);
        }

        CheckFinalCheck(ref pictureIndex, chapter, chapterWatched);
    }

    /// <summary>
    /// Takes the lowest unwatched index; if all are watched, pictureIndex keeps its old value.
    /// </summary>
    void CheckFinalCheck(ref int pictureIndex, Sprite[] chapter, bool[] chapterWatched)
    {
        if (chapterWatched[pictureIndex])
        {
            for (int i = 0; i < chapter.Length; i++)
            {
                if (chapterWatched[i])
                {
                    continue;
                }

                pictureIndex = i;
                break;
            }
        }
    }

    void CheckRandomNum(ref int pictureIndex, Sprite[] chapter, bool[] chapterWatched)
    {
        // A reroll may land on another watched picture; the next call or the final scan handles
        // that case.
        if (chapterWatched[pictureIndex])
        {
            pictureIndex = UnityEngine.Random.RandomRange(0, chapter.Length);
        }
        else
        {
            return;
        }

    }

    /// <summary>
    /// Example: with indexes 1 and 2 of isGrowth set, both go into the set, the maximum is 2 and
    /// the result is 3, which selects chapter 4. With no stage set the maximum stays 0 and the
    /// result is 1, which selects chapter 2. Index 0 of isGrowth is never examined.
    /// </summary>
    int GetNextNoonaGrowthLevel()
    {
        for (int i = 1; i < noonaManager.isGrowth.Length; i++)
        {
            if (noonaManager.isGrowth[i])
            {
                chapterIndexIsNotWatchedYet.Add(i);
            }
        }

        int indexToMax = 0;

        foreach (int index in chapterIndexIsNotWatchedYet)
        {
            if (index >= indexToMax)
            {
                indexToMax = index;
            }
        }

        // Saves on every call, including calls from CheckNextChapterAllWatched, which only reads.
        CryDataTest.Instance.ControlSave();
        return indexToMax + 1;
    }

}
