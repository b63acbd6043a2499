/*
 * Each time it is enabled, raises a UI element 100 units above its starting local position and
 * then hides it. Awake records the start and end points once. OnEnable starts MoveCards, which
 * SmoothDamps toward the end at each end of frame. Within 0.5 units it deactivates the object,
 * snaps it back to the start and stops its coroutines, ready for the next enable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BattleValue : MonoBehaviour
{
    public RectTransform rect;
    public Vector3 position_ori;
    Vector3 position_end;
    float distance;
    Vector3 speed = Vector3.zero;

    private void Awake()
    {
        float posX = transform.localPosition.x;
        float posY = transform.localPosition.y;
        float posZ = transform.localPosition.z;
        position_ori = new Vector3(posX, posY, posZ);

        position_end = new Vector3(posX, posY + 100f, posZ);
    }

    void Start()
    {

    }


    private void OnEnable()
    {
        StartCoroutine(MoveCards(position_end));
    }

    IEnumerator MoveCards(Vector3 position)
    {
        while (true)
        {
            yield return new WaitForEndOfFrame();
            rect.localPosition = Vector3.SmoothDamp(gameObject.transform.localPosition, position, ref speed, 0.3f);
            distance = Vector3.Distance(gameObject.transform.localPosition, position);

            if (distance < 0.5f)
            {
                gameObject.SetActive(false);
                // The reset happens after SetActive(false), so the next OnEnable starts again from
                // position_ori.
                rect.localPosition = position_ori;
                StopAllCoroutines();
            }
        }
    }

}
