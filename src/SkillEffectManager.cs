/*
 * Spawns and removes effect objects for skills and nature touches, and swaps the skybox to match.
 * Spawned objects are kept in currentObjects by skill index, with key 5 used for the nature
 * effect. One of them at a time is tracked as the current weather through currentWeatherObject and
 * its index. A weather skill or a nature touch first destroys the tracked weather, then spawns and
 * registers its own effect.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkillEffectManager : MonoBehaviour {

    public GameObject[] skillEffects;
    public GameObject[] natureEffects;
    public GameObject currentWeatherObject;
    public int currentWeatherObjectIndex;
    public GameObject cameraCenter;
    public SkillManager skilManager;


    /// <summary>
    /// Spawned effect instances keyed by skill index. Dictionary.Add throws if the key is still
    /// present, so an index must be finished before it is started again.
    /// </summary>
    public Dictionary<int, GameObject> currentObjects;
    public int usedNatureNum;


    public Material skyboxShader;
    public Material skyboxShader_snow;
    public Material skyboxShader_moon;
    public Material skyboxShader_star;

    public GameObject bearObj;

    private void Awake() {
        currentObjects = new Dictionary<int, GameObject>();
    }

    public void ChangeSkillEffect(int index) {
        SkillBase skill = skilManager.skills[index];

        if (currentWeatherObject != null) {
            // Only a new weather skill ends the previous weather; a non-weather skill leaves it
            // running alongside.
            CheckFinishPrevWeather(index, skill);
        }

        StartSkillEffect(index, skill);
        SetSky(index);
    }

    private void CheckFinishPrevWeather(int index, SkillBase skill) {
        if (IsWeather(skill)) {
            FinishCurrentWeatherEffect();
        }
    }

    public void StartSkillEffect(int index, SkillBase skill) {
        SaveSkillEffectObject(index);
        SaveWeather(skill, index);
    }

    private void SaveWeather(SkillBase skill, int index) {
        GameObject weatherEffect;
        // If no object was stored for index, as for index 4, weatherEffect is null.
        currentObjects.TryGetValue(index, out weatherEffect);

        if (IsWeather(skill)) {
            currentWeatherObject = weatherEffect;
            currentWeatherObjectIndex = index;
        }
    }

    private void SaveSkillEffectObject(int index) {
        // Index 4 spawns nothing and stores no entry.
        if (index != 4 || (index == 0 && bearObj.activeInHierarchy)) {
            GameObject effect = skillEffects[index];
            GameObject effectObject = Instantiate<GameObject>(effect, effect.transform.position, effect.transform.rotation);
            currentObjects.Add(index, effectObject);
        }
    }

    public void FinishSkillEffect(int index) {
        GameObject skillEffect;
        currentObjects.TryGetValue(index, out skillEffect);

        // Every finish resets the sky to the default skybox, whichever effect remains active.
        SetSky(-1);

        // The index 3 instance is not destroyed here, but it still leaves the dictionary.
        if (index != 3) {
            Destroy(skillEffect);
        }
        currentObjects.Remove(index);

        if (index == 2) {
            CryDataTest.Instance.skillManager.CheckLight(2);
        }

    }

    public void SetSky(int index) {
        // Indexes -1, 3 and 4 use the default sky, 0 and 1 use snow, and 2 uses moon; any other
        // value leaves the skybox unchanged.
        switch (index) {
            case -1: //원래의 하루 
                RenderSettings.skybox = skyboxShader;
                Debug.Log("-1");
                break;
            case 0: //눈보라 
                RenderSettings.skybox = skyboxShader_snow;
                Debug.Log("0");
                break;
            case 1: //눈보라 
                RenderSettings.skybox = skyboxShader_snow;
                Debug.Log("1");
                break;
            case 2: //달밤
                RenderSettings.skybox = skyboxShader_moon;
                Debug.Log("2");
                break;
            case 3:
                RenderSettings.skybox = skyboxShader;
                Debug.Log("3");
                break;
            case 4:
                RenderSettings.skybox = skyboxShader;
                Debug.Log("4");
                break;
            default:
                break;

        }


    }

    public void FinishCurrentWeatherEffect() {
        Destroy(currentWeatherObject);
        currentObjects.Remove(currentWeatherObjectIndex);
    }

    public bool IsWeather(SkillBase skillBase) {
        return skillBase.isWeather;
    }

    public void StartNatureTouch() {
        NatureTouch natureTouch = skilManager.natureTouch;

        if (currentWeatherObject != null) {
            FinishCurrentWeatherEffect();
        }

        SaveAndStartNaturTouchObject();
    }

    private void SaveAndStartNaturTouchObject() {
        int natureIndex = GetOtherRandomNumber();
        usedNatureNum = natureIndex;

        GameObject effect = natureEffects[natureIndex];
        GameObject natureObject = Instantiate<GameObject>(effect, effect.transform.position, effect.transform.rotation);
        // Add throws if key 5 is still present. StartNatureTouch removes the tracked weather
        // first, and that is where an earlier nature object is kept.
        currentObjects.Add(5, natureObject);
        currentWeatherObject = natureObject;
        currentWeatherObjectIndex = 5;
    }

    private int GetOtherRandomNumber() {
        int newNum = 0;
        newNum = UnityEngine.Random.RandomRange(0, natureEffects.Length);
        // On a repeat, the loop leaves newNum at the highest index other than usedNatureNum: with
        // 3 effects and 2 used, it ends at 1. With a single effect nothing is assigned and 0 comes
        // back.
        if (newNum == usedNatureNum) {
            // 중복 회피
            for (int i = 0; i < natureEffects.Length; i++) {
                if (usedNatureNum == i) continue; // 사용했던 수는 패스
                newNum = i;
            }
        }
        return newNum;
    }
}
