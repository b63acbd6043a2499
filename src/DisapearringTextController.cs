/*
 * Floating label that moves up every frame, fades its image and text together, and destroys itself
 * once timeToRest seconds have passed.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class DisapearringTextController : MonoBehaviour
{
    public float timeToRest = 4f;
    public float risingSpeed = 0;
    public Image image;
    public TextMeshProUGUI text;
    float fades = 1f;
    float time = 0;
    public float fadeSpeed = 0;

    private Vector3 scaleVector;



    // Use this for initialization
    void Start()
    {
        scaleVector = gameObject.transform.localScale;
    }

    // Update is called once per frame
    void Update()
    {
        Rising();
        Fading();
    }

    private void Rising()
    {
        // Moves by risingSpeed units per frame, not per second.
        gameObject.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(gameObject.transform.GetComponent<RectTransform>().anchoredPosition.x, gameObject.transform.GetComponent<RectTransform>().anchoredPosition.y + risingSpeed);

        timeToRest -= Time.deltaTime;
        if (timeToRest <= 0)
        {
            Destroy(gameObject);
        }
    }

    private void Fading()
    {
        // time advances at 0.3× real time, so a fade step comes about every third of a second;
        // e.g. with fadeSpeed 0.1, alpha reaches zero after ten steps, about 3.3 seconds.
        time += Time.deltaTime * 0.3f;
        if (fades > 0f && time >= 0.1f)
        {
            fades -= fadeSpeed;
            image.color = new Color(image.color.r, image.color.g, image.color.b, fades);
            text.color = new Color(text.color.r, text.color.g, text.color.b, fades);
            time = 0f;
        }
        else if (fades <= 0f)
        {
            time = 0f;
        }
    }
}
