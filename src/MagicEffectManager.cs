/*
 * Plays a staged effect from Start. The sphere (and the aura, unless isEffectForElf) shows while
 * sphereEffectTime counts down once per second; then they hide and the explosion shows. After
 * novaWaitTime, target and nova appear, the elf manager makes the selected elf if isEffectForElf,
 * and the noona is swapped if isEffectForNoona. Both flags may be true, and then both actions run.
 */
using UnityEngine;
using System.Collections;

public class MagicEffectManager : MonoBehaviour
{
    public GameObject sphere;
    public GameObject explosion;
    public GameObject aura;
    public GameObject nova;
    public GameObject target;

    // 엘프한테 하는 효과인지, 노나한테 하는 효과인지 구분.
    public bool isEffectForElf;
    public bool isEffectForNoona;

    public float sphereEffectTime = 5f;
    public float novaWaitTime = 0.3f;

    void Start()
    {
        StartCoroutine("MagicCoroutine");
    }

    IEnumerator MagicCoroutine()
    {
        sphere.SetActive(true);
        if (!isEffectForElf) { 
            aura.SetActive(true);
        }

        while (true)
        {
            yield return new WaitForSeconds(1f);
            sphereEffectTime--;
            // The loop ends only once the value drops below zero: starting at 5 it steps 4, 3, 2,
            // 1, 0, -1, so the sphere lasts six seconds.
            if (sphereEffectTime < 0)
            {
                sphere.SetActive(false);
                if (!isEffectForElf)
                {
                    aura.SetActive(false);
                }

                explosion.SetActive(true);
                StartCoroutine("NovaCoroutine");
                break;
            }
        }
    }

    IEnumerator NovaCoroutine()
    {
        yield return new WaitForSeconds(novaWaitTime);
        target.SetActive(true);
        if (isEffectForElf) {
            CryDataTest.Instance.elfManager.MakeElfEvent(CryDataTest.Instance.elfManager.bornSelectedIndex);
        }
        nova.SetActive(true);

        if (isEffectForNoona) {
            // 동화노나관리자가 Main 에 있으니까, 거기로 넘어가서 작업처리.
            HandleNoonaAfterEffect();
        }
    }

    // 동화 노나 이펙트 후처리
    private void HandleNoonaAfterEffect()
    {
        NoonaManager noona = CryDataTest.Instance.noonaManager;

        // 교체.
        noona.ChangeNoona(noona.PrevNoonaNum, noona.SelectedNoonaNum);
    }
}
