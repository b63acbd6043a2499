/*
 * Keeps an open flag that only SwitchOnOff flips. SetToggleItSelf plays a button sound, then shows
 * the given window while the flag is false and hides it while true.
 */
using UnityEngine;
using DG.Tweening;

public class ToggleWindowButton : MonoBehaviour
{
    public bool isWindowOpen;

    public void SwitchOnOff()
    {
        if (isWindowOpen)
        {
            isWindowOpen = false;
        }
        else
        {
            isWindowOpen = true;
        }


    }

    public void SetToggleItSelf(GameObject window)
    {

        CryDataTest.Instance.soundEffectManager.StartSound(SoundManager.SoundEffectType.Button);

        if (isWindowOpen == false)
        {
            window.SetActive(true);
        }
        else
        {
            window.SetActive(false);
            
        }
        
    }
}
