using UnityEngine;
using System.Collections;

/// <summary>
/// Brings back the small heart and then the big heart, one every 3 seconds.
/// </summary>
public class HeartGenerator : MonoBehaviour {
    public GameObject smallHeart;
    public GameObject bigHeart;
    public GameObject tree;

    public IEnumerator heartCoroutine;
    
	void Start () {
        RestartHeartCoroutine();
    }
    
    /// <summary>
    /// Reactivates only one heart per call, small heart first.
    /// </summary>
    void refillHeart()
    {
        if(smallHeart.active == false)
        {
            smallHeart.SetActive(true);
            return;
        }
        if(bigHeart.active == false)
        {
            bigHeart.SetActive(true);
            return;
        }
    }

    /// <summary>
    /// Call again after a heart is collected: the running refill is stopped and the 3 seconds start
    /// again. The coroutine stops itself once both hearts are active.
    /// </summary>
    public void RestartHeartCoroutine()
    {
        if (heartCoroutine != null) StopCoroutine(heartCoroutine);
        heartCoroutine = HeartCoroutine();
        StartCoroutine(heartCoroutine);
    }

    IEnumerator HeartCoroutine() {
        yield return new WaitForSeconds(3f);
        refillHeart();

        // The loop continues only while a heart is still missing.
        if (smallHeart.active == false || bigHeart.active == false)
        {
            RestartHeartCoroutine();
        }
    }
}
