/*
 * Picks a random sideways push and spin rate for tears.
 */
using UnityEngine;
using DG.Tweening;

public class TearGenerator : MonoBehaviour
{
    public Vector3 tearVector;
    public float firsrtXForce;
    public float randomRot;

    public void GenerateTearVector()
    {
        tearVector = new Vector3(firsrtXForce*GetRandomXForce(), 0.3f);
        randomRot = GetRandomRot();
    }

    private float GetRandomXForce()
    {
        // With integer arguments this returns 3 or 4, so x becomes firsrtXForce times 3 or 4.
        return Random.RandomRange(3, 5);
    }
    
    private float GetRandomRot()
    {
        return Random.RandomRange(120, 131);
    }
}
