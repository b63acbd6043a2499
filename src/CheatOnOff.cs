/*
 * Flips cheatButtons between shown and hidden on each CheatButtonToggle call, based on its current
 * active flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheatOnOff : MonoBehaviour {


    public GameObject cheatButtons;

    public void CheatButtonToggle()
    {
        if (cheatButtons.active == true)
        {
            cheatButtons.SetActive(false);
        }
        else
        {
            cheatButtons.SetActive(true);
        }
    }
}
