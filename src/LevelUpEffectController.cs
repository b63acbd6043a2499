using UnityEngine;
using System.Collections;

/// <summary>
/// Removes the level-up effect 2 seconds after it appears.
/// </summary>
public class LevelUpEffectController : MonoBehaviour {
    public IEnumerator blastEffectCoroutine;

    void Start () {
        blastEffectCoroutine = BlastEffectCoroutine();
        StartCoroutine(blastEffectCoroutine);
	}
	
	void Update () {
	
	}
    IEnumerator BlastEffectCoroutine()
    {
        yield return new WaitForSeconds(2f);
        Destroy(gameObject);
    }
}
