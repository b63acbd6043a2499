/*
 * Wanders a fairy or pet around the garden. StartAciton takes the NavMeshAgent and starts
 * ChangeAction, which every 3 to 8 seconds rolls one of three states. Work sends the agent to a
 * random garden nav point. Idle stops the agent, and Update then roams around targetPoint by
 * moving the transform directly. Sleep just stops the agent. MoveChar separately smooth-damps the
 * object to a given position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class CharacterAI : MonoBehaviour
{
    //활동(갈 곳을 정해서 이동) , 휴식(보여짐만 해도 괜찮음)

    //속도, 이동 범위 설정

    public CharType charType;
    float distance;
    Transform AnimalTr;
    Vector3 targetPoint;
    Vector3 roamming_wayPoint;
    NavMeshAgent nvAgent;
    Animator animator;
    private bool isRomming = false;
    Vector3 speed = Vector3.zero;


    float Animal_Speed = 2.0f;

    /// <summary>
    /// Starts asleep, so Update does nothing until the first roll.
    /// </summary>
    AnimalState animalState = AnimalState.sleep;

    public float roammingSpeed = 1f;
    public float roammingRange = 5f;
    private void Awake()
    {
        AnimalTr = gameObject.GetComponent<Transform>();
        
    }


    void Start()
    {
        StartAciton();
    }

    public void StartAciton()
    {
        switch (charType)
        {
            case CharType.fairy:
                nvAgent = gameObject.GetComponent<NavMeshAgent>();
                StartCoroutine(ChangeAction());
                break;
            case CharType.pet:
                nvAgent = gameObject.GetComponent<NavMeshAgent>();
                StartCoroutine(ChangeAction());
                break;
        }
    }

    IEnumerator ChangeAction()
    {

        while (true)
        {
            // Random.Range with int bounds excludes the maximum: the wait is 3 to 8 seconds, and
            // the dice picks 0, 1 or 2 with equal chance.
            int randomTime = Random.Range(3, 9);
            yield return new WaitForSeconds(randomTime);

            int dice = Random.Range(0, 3);

            switch (dice)
            {
                case 0:
                    {
                        animalState = AnimalState.work;
                        //랜덤 범위중 아무 곳이나
                        int randomIndex = Random.Range(0, DataMgr.Instance.gardenMgr.navPosition.Count);
                        targetPoint = DataMgr.Instance.gardenMgr.navPosition[randomIndex].position;

                        float distance = Vector3.Distance(AnimalTr.position, targetPoint);

                        // When already within 2 units of the picked point, the character roams
                        // around it instead of pathing there.
                        if(distance<2)
                        {
                            animalState = AnimalState.idle;
                            nvAgent.Stop();
                            // The waypoint lies within roammingRange of targetPoint (up to 5 units
                            // by default), with its height forced to 0.
                            roamming_wayPoint = targetPoint + Random.insideUnitSphere * roammingRange;
                            roamming_wayPoint.y = 0f;
                            isRomming = true;
                        }
                        else
                        {
                            nvAgent.destination = targetPoint; 
                            nvAgent.speed = Animal_Speed;
                            nvAgent.Resume();
                            isRomming = false;
                        }

                        break;
                    }
                case 1:
                    {
                        animalState = AnimalState.idle;
                        nvAgent.Stop();
                        // Roams around the last targetPoint, which is Vector3.zero until the first
                        // work roll.
                        roamming_wayPoint = targetPoint + Random.insideUnitSphere * roammingRange;
                        roamming_wayPoint.y = 0f;
                        isRomming = true;
                        break;
                    }

                case 2:
                    {
                        animalState = AnimalState.sleep;
                        nvAgent.Stop();
                        break;
                    }
            }
        }
    }

    public void MoveChar(Vector3 endPos, float time)
    {
        StartCoroutine(SmoothMoveCharacter(endPos, time));
    }

    /// <summary>
    /// SmoothDamp with smoothing time 'time', sharing the speed field across calls.
    /// </summary>
    IEnumerator SmoothMoveCharacter(Vector3 endPos, float time)
    {
        while (true)
        {
            yield return new WaitForEndOfFrame();
            gameObject.transform.position = Vector3.SmoothDamp(gameObject.transform.position, endPos, ref speed, time);
            distance = Vector3.Distance(gameObject.transform.position, endPos);

            if (distance < 0.1f)
            {
                // Only this move ends; ChangeAction goes on picking actions.
                yield break;
            }
        }
    }

    void Update()
    {

        if(animalState == AnimalState.idle)
        {

   
            if (isRomming)
            {
                
                // Once within 0.5 units of the waypoint it picks a new one, so idle roaming never
                // ends by itself.
                if((transform.position - roamming_wayPoint).magnitude<0.5)
                {
                    roamming_wayPoint = targetPoint + Random.insideUnitSphere * roammingRange;
                    roamming_wayPoint.y = 0f;
                }
                else
                {
                }

                transform.LookAt(roamming_wayPoint);
                // Moves roammingSpeed units per second along the facing direction, bypassing the
                // NavMeshAgent.
                transform.position += transform.TransformDirection(Vector3.forward) * roammingSpeed * Time.deltaTime;

            }

        }
    }

    private enum AnimalState
    {
        idle,
        work,
        sleep

    }

}
