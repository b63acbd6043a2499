/*
 * Moves a spawned tear: Start pushes it once with a shared force vector, Update turns it toward an
 * upright rotation, and touching any trigger removes it and may leave a blast effect.
 */
using UnityEngine;
using DG.Tweening;

public class TearController : MonoBehaviour
{
    public GameObject blastEffect;
    Quaternion targetRot;
    public bool isRight = false;

    // Start is called before the first frame update
    void Start()
    {
        
        Vector3 curTearVector = CryDataTest.Instance.tearVector;
        if (isRight == false)
        {
            // Mirrors the horizontal push for tears not marked isRight.
            curTearVector.x *= -1f;
        }
        gameObject.GetComponent<Rigidbody>().AddForce(curTearVector, ForceMode.Force);

        targetRot = Quaternion.AngleAxis(0, new Vector3(0, 0, 1));
    }

    // Update is called once per frame
    void Update()
    {

        SelfRotate();
    }

    void SelfRotate()
    {
        transform.rotation = Quaternion.RotateTowards(
           transform.rotation, targetRot, CryDataTest.Instance.randomRot * Time.deltaTime * 1.5f);
    }

    private void OnTriggerEnter(Collider other)
    {
        Destroy(gameObject);
        // The integer range excludes 10, giving 0 to 9, so the effect appears for 7 of the 10
        // values.
        int randomNumber = Random.RandomRange(0,10);
        if (randomNumber < 7)
        {
            Instantiate(blastEffect, (gameObject.transform.position), blastEffect.transform.rotation);
        }
        

    }
}
