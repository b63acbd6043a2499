/*
 * Wanders an elf left and right. Update shifts it by movingVector each frame, and Move turns it
 * back at the range edges. Two coroutines restart themselves: one flips direction every 2 to 9
 * seconds, and the other drops a blossom every 10 to 19 seconds while the elf is inside the
 * arrival area's x span, which InitRange reads from its BoxCollider in Start.
 */
using System.Collections;
using UnityEngine;

public class ElfController : MonoBehaviour
{
    public GameObject blossom;
    public GameObject blossomArrivalArea;

    public float minBlossomX;
    public float maxBlossomX;

    public float minMoveX;
    public float maxMoveX;

    public IEnumerator eventGenerator;
    public IEnumerator blossomEventGenerator;


    public bool isGoingRight;

    /// <summary>
    /// Per-frame step not scaled by deltaTime, so speed follows the frame rate.
    /// </summary>
    Vector2 movingVector;

    void Awake()
    {
        GetRandomDirection();
        SetDirection();
    }

    void Start()
    {
        RestartCoroutine();
        RestartBlossomCoroutine();
        InitRange();
    }

    private void InitRange()
    {
        // Center minus half width plus width is the right edge: with center 2 and width 4,
        // maxMoveX is 4 and minBlossomX is 0.
        maxMoveX = blossomArrivalArea.transform.position.x - blossomArrivalArea.GetComponent<BoxCollider>().bounds.size.x / 2 + blossomArrivalArea.GetComponent<BoxCollider>().bounds.size.x;
        minBlossomX = blossomArrivalArea.transform.position.x - blossomArrivalArea.GetComponent<BoxCollider>().bounds.size.x / 2;
        maxBlossomX = maxMoveX;
    }


    private void RestartCoroutine()
    {
        // Each run builds and stores a fresh enumerator, so the field holds the wait in progress.
        eventGenerator = GenerateEvent();
        StartCoroutine(eventGenerator);
    }

    private void RestartBlossomCoroutine()
    {
        blossomEventGenerator = GenerateBlossomEvent();
        StartCoroutine(blossomEventGenerator);
    }


    private void SetDirection()
    {
        // 0 picks right and 1 picks left, with even chance.
        isGoingRight = GetRandomDirection() == 0 ? true : false;
        movingVector = new Vector2(isGoingRight ? 0.001f : -0.001f, 0);
        
    }

    private void SetDirectionReverse()
    {
        if (isGoingRight)
        {
            isGoingRight = false;
        }
        else
        {
            isGoingRight = true;
        }

        movingVector = new Vector2(isGoingRight ? 0.001f : -0.001f, 0);
    }



    void Update()
    {
        Move(movingVector);
    }

    private void Move(Vector2 direction)
    {

        transform.Translate(direction);

        // The left bound is a fixed constant, not taken from the collider. Past a bound only an
        // outward step turns back, so the character walks in again even after a timed reversal.
        if ((transform.position.x >= maxMoveX && isGoingRight) || (transform.position.x <= -1.579 && !isGoingRight))
        {
            SetDirectionReverse();
            Debug.Log("범위밖이라서 전환");
        }
    }


    private int GetRandomTime(int min, int max)
    {
        // The integer Range excludes max, so (2, 10) gives 2 to 9 seconds.
        return Random.Range(min, max);
    }

    private int GetRandomDirection()
    {
        return Random.Range(0, 2);
    }


    private IEnumerator GenerateEvent()
    {
        yield return new WaitForSeconds(GetRandomTime(2, 10));

        SetDirectionReverse();
        RestartCoroutine();
    }

    private IEnumerator GenerateBlossomEvent()
    {
        yield return new WaitForSeconds(GetRandomTime(10, 20));


      
        // The test is strictly inside the span, so an elf exactly on an edge makes no blossom.
        if (transform.position.x > minBlossomX)
        {
            if (transform.position.x < maxBlossomX)
            {
                GenerateBlossom();
            }
        }

        // Restarts even when no blossom spawned, keeping the cycle going.
        RestartBlossomCoroutine();
    }

    private void GenerateBlossom()
    {
        Instantiate(blossom, transform.position, Quaternion.identity);
    }

}
