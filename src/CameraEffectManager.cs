/*
 * A small state machine that flies the camera to a target for a magic effect and back again. The
 * zoom methods disable the orbit camera, hide the canvas and set Move or ElfMove. Update then
 * lerps toward a point 6 above and 13 behind the target. Within 5 units it spawns a copy of
 * magicEffectManager and starts Restore, which after 7 seconds calls
 * GetBackToTheTarget(cameraCenter). GETBACK lerps back to the saved pose and, within 0.1, resets
 * and re-enables the orbit camera and canvas and runs the garden, noona or elf follow-up. isDone
 * makes each arrival act once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraEffectManager : MonoBehaviour {
    public bl_CameraOrbit camera;
    public GameObject targetObject;
    public GameObject cameraCenter;
    public GameObject cameraOriginalPosition;
    public MagicEffectManager magicEffectManager;
    public NoonaManager noonaManager;
    public GardenManager gardenManager;
    public float lerpSpeed = 0.1f;
    public bool isDone;
    /// <summary>
    /// Used by the next Move arrival: it marks the spawned effect as a noona effect, plays sound 8,
    /// and is then cleared.
    /// </summary>
    public bool needNoonaChange;
    public Vector3 elfTargetVector;
    public Vector3 originalCameraVector;
    public Quaternion originalCameraRotationVector;
    public Canvas canvas;
    public SWS.splineMove targetElfSplineMove;
    public MagicEffectManager objectSaved;
    public ElfManager elfManager;
    public int elfSelectedIndex;

    private State currentState;
    /// <summary>
    /// The return pose is read from cameraOriginalPosition only once here, so moving that object
    /// later does not change it.
    /// </summary>
    private void Awake()
    {
        currentState = State.Idle;
        originalCameraVector = cameraOriginalPosition.transform.position;
        originalCameraRotationVector = cameraOriginalPosition.transform.rotation;
    }

    public void ZoomInTheTarget(GameObject targetObject)
    {
        this.targetObject = targetObject;

        camera.enabled = false;
        currentState = State.Move;
        isDone = false;
        canvas.gameObject.SetActive(false);
    }

    public void ZoomInTheElfTarget(GameObject targetObject)
    {
        
        this.targetObject = targetObject;

        camera.enabled = false;
        currentState = State.ElfMove;
        isDone = false;
        canvas.gameObject.SetActive(false);
    }

    /// <summary>
    /// Leaves the canvas hidden, as the zoom left it; it is shown again only on arrival.
    /// </summary>
    public void GetBackToTheTarget(GameObject targetObject)
    {
        this.targetObject = targetObject;

        camera.enabled = false;
        currentState = State.GETBACK;
        isDone = false;


    }

    private void Update()
    {
        if (currentState == State.Move)
        {
            HandleWhenMoving();
        }
        else if (currentState == State.ElfMove)
        {
            HandleWhenElfMoving();
        }
        else if (currentState == State.GETBACK)
        {
            HandleWhenGettingBack();
        }
    }

    private void HandleWhenGettingBack()
    {
        // Each frame closes a fixed share of the remaining gap (Time.deltaTime * 9, about 15% at
        // 60 fps), so the camera approaches the pose and ends on the 0.1 check rather than landing
        // exactly. Rotation snaps at once.
        camera.transform.position = Vector3.Lerp(camera.gameObject.transform.position, originalCameraVector, Time.deltaTime * 9f);
        camera.transform.rotation = originalCameraRotationVector;

        float distance = Vector3.Distance(camera.transform.position, originalCameraVector);

        if(distance < 0.1 && !isDone)
        {
            isDone = true;
            // Undoes the -35 degree tilt HandleWhenElfMoving applied to the elf (the effect's
            // target); targetObject is cameraCenter by now.
            if (objectSaved.isEffectForElf)
            {
                objectSaved.target.transform.Rotate(35f, 0f, 0f);
            }
            // Disables the CameraEffectManager on this object, so Update stops running until it is
            // enabled again.
            GetComponent<CameraEffectManager>().enabled = false;
            currentState = State.Idle;
            // isSwitchingTarget stays true while the orbit camera's state is overwritten with
            // distance 30 and zero angles at the saved pose, and is cleared only after the camera
            // is enabled again.
            camera.isSwitchingTarget = true;
            camera.x = 0f;
            camera.y = 0f;
            camera.distance = 30f;
            camera.horizontal = 0f;
            camera.vertical = 0f;
            camera.LastDistance = 30f;
            camera.lastHorizontal = 0f;
            camera.LastHaveInput = false;
            camera.currentFog = 0f;
            camera.canFogControl = false;
            camera.FadeOnStart = false;
            camera.Distance = 30f;
            camera.Transform.position = originalCameraVector;
            camera.Transform.rotation = originalCameraRotationVector;
            camera.CurrentPosition = originalCameraVector;
            camera.CurrentRotation = originalCameraRotationVector;
            camera.enabled = true;
            canvas.gameObject.SetActive(true);
            camera.isSwitchingTarget = false;

            //lerp 에 camera.distance 30등으로 해주고있음. 참고바람.

            if (!objectSaved.isEffectForNoona && !objectSaved.isEffectForElf)
            {
                gardenManager.MakeRisingText();

                if (gardenManager.isGardenLevelUp)
                {
                    CryDataTest.Instance.soundEffectManager.StartSound(18);
                    gardenManager.isGardenLevelUp = false;
                }

            }

            if (objectSaved.isEffectForElf)
            {
                // The elf resumes its spline path only after the camera is back.
                targetElfSplineMove.StartMove();
            }
        }
    }

    /// <summary>
    /// Sets target on the magicEffectManager template itself; copies spawned on arrival get their
    /// own target assigned.
    /// </summary>
    public void SetTargetObjectToMagicEffect(GameObject targetObject)
    {
        magicEffectManager.target = targetObject;
    }

    private IEnumerator Restore()
    {
        yield return new WaitForSeconds(7f); //스킬이펙트가 나오고 카메라가 돌아오는 시간   
        GetBackToTheTarget(cameraCenter);
    }

    private void HandleWhenMoving()
    {
        // The offset (0, 6, -13) is in world space, so the camera ends up above and on the -Z side
        // of the target whatever way the target faces.
        camera.transform.position = Vector3.Lerp(camera.gameObject.transform.position, targetObject.transform.position + new Vector3(0f, 6f, -13f), Time.deltaTime * 3f);
        camera.transform.rotation = Quaternion.Lerp(camera.transform.rotation, Quaternion.LookRotation(targetObject.transform.position - camera.transform.position), Time.deltaTime);

        float distance = Vector3.Distance(camera.transform.position, targetObject.transform.position + new Vector3(0f, 6f, -13f));


        // The effect spawns as the camera comes within 5 units. The camera keeps easing closer
        // until Restore switches to GETBACK 7 seconds later.
        if (distance < 5f && !isDone)
        {
            //스킬 이펙트 켜기
            //스킬이펙트 오브젝트를 복사해서 오브젝트에 저장함
            
            objectSaved = Instantiate(magicEffectManager, targetObject.transform.position, targetObject.transform.rotation);
            objectSaved.target = targetObject;
            objectSaved.isEffectForElf = false;
            if (needNoonaChange)
            {
                objectSaved.isEffectForNoona = true;
                CryDataTest.Instance.soundEffectManager.StartSound(8);
                needNoonaChange = false;
            }



            // Started by name as a string, so it runs as a string-started coroutine on this
            // component.
            StartCoroutine("Restore"); //스킬끄고 원위치 복구
            isDone = true;

        }
    }

    private void HandleWhenElfMoving()
    {
        camera.transform.position = Vector3.Lerp(camera.gameObject.transform.position, targetObject.transform.position + new Vector3(0f, 6f, -13f), Time.deltaTime * 3f);
        camera.transform.rotation = Quaternion.Lerp(camera.transform.rotation, Quaternion.LookRotation(targetObject.transform.position - camera.transform.position), Time.deltaTime);

        float distance = Vector3.Distance(camera.transform.position, targetObject.transform.position + new Vector3(0f, 6f, -13f));


        if (distance < 5f && !isDone)
        {
            //스킬 이펙트 켜기

            objectSaved = Instantiate(magicEffectManager, targetObject.transform.position, targetObject.transform.rotation);
            objectSaved.target = targetObject;
            // Turns the elf to face the camera, then pitches it -35 degrees about its own X axis;
            // the return trip reverses only that pitch.
            targetObject.transform.LookAt(camera.gameObject.transform);
            targetObject.transform.Rotate(-35f, 0f, 0f);
            objectSaved.isEffectForElf = true;


            StartCoroutine("Restore"); //스킬끄고 원위치 복구
            isDone = true;

        }
    }

    private enum State
    {
        Idle,
        Move,
        ElfMove,
        GETBACK
    }


}
