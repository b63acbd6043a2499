/*
 * Slides a skill card's UI rect toward a target with SmoothDamp. It remembers the last target
 * given to Move, so a failed drop can send the card back there.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SkillCardMgr : MonoBehaviour {

    public SkillCardInfo cardInfo = new SkillCardInfo();
    public Image img;
    public Text skillName;
    public Text cost;
    public RectTransform rect;

    private float distance;

    private Vector3 speed = Vector3.zero; //SmoothDamp 참조. 질주 시작
    private Vector3 returnPosition;

    private void Start() {
    }

    public void Move(Vector3 newpositon) {

        //목적지
        returnPosition = newpositon;

        StartCoroutine(MoveCards(newpositon));

    }

    public void ReturnWhenFail() {
        StartCoroutine(MoveCards(returnPosition));
    }

    /// <summary>
    /// At each end of frame the card eases toward position with a 0.2 s smooth time. Once it is
    /// within 0.1 units, StopAllCoroutines ends this loop and any other coroutine running on the
    /// card.
    /// </summary>
    IEnumerator MoveCards(Vector3 position) {
        while (true) {
            yield return new WaitForEndOfFrame();
            rect.localPosition = Vector3.SmoothDamp(this.gameObject.transform.localPosition, position, ref speed, 0.2f);

            distance = Vector3.Distance(this.gameObject.transform.localPosition, position);
            if (distance < 0.1f) {

                StopAllCoroutines();
            }
        }
    }
}
