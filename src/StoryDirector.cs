/*
 * Shows a hint picture by setting it on hintImage, turning its object on and raising its alpha
 * from 0 to 1 over fadeTime seconds, one step per frame.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the story pictures and shows a memory picture that fades in.
/// </summary>
public class StoryDirector : MonoBehaviour
{
    public Sprite[] storyImages;
    public Image hintImage;
    public float fadeTime = 1f;

    public void HintFadeIn(Sprite sprite)
    {
        hintImage.sprite = sprite;
        hintImage.gameObject.SetActive(true);
        StartCoroutine(FadeIn());
    }

    IEnumerator FadeIn()
    {
        Color color = hintImage.color;
        for (float t = 0f; t < fadeTime; t += Time.deltaTime)
        {
            color.a = t / fadeTime;
            hintImage.color = color;
            yield return null;
        }
        // The loop ends before alpha reaches 1 (fadeTime 1, 0.4s frames: 0, 0.4, 0.8), so full
        // opacity is set here; with fadeTime 0 the loop never runs.
        color.a = 1f;
        hintImage.color = color;
    }
}
