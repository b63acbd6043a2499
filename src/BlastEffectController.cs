/*
 * Destroys its own GameObject 0.05 seconds after Start, so the blast shows only briefly; the
 * coroutine is kept in a public field.
 */
using System.Collections;
using UnityEngine;

public class BlastEffectController : MonoBehaviour
{

    public IEnumerator blastEffectCoroutine;

	void Start () {
        blastEffectCoroutine = BlastEffectCoroutine();
        StartCoroutine(blastEffectCoroutine);
    }

    void Update () {
		
	}

    IEnumerator BlastEffectCoroutine()
    {
        yield return new WaitForSeconds(0.05f);
        Destroy(this.gameObject);
    }
}
