/*
 * Destroys its own GameObject two seconds after Start through a coroutine; Update is empty.
 */
using UnityEngine;
using System.Collections;

public class LevelUpEffectController : MonoBehaviour {
    public IEnumerator levelUpEffectCoroutine;

    void Start () {
        levelUpEffectCoroutine = LevelUpEffectCoroutine();
        StartCoroutine(levelUpEffectCoroutine);
	}
	
	void Update () {
	
	}
    IEnumerator LevelUpEffectCoroutine()
    {
        yield return new WaitForSeconds(2f);
        Destroy(gameObject);
    }
}
