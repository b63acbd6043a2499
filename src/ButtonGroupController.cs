/*
 * Only holds an inspector-assigned array of button objects, with no behavior of its own.
 */
using UnityEngine;

public class ButtonGroupController : MonoBehaviour {

    public GameObject[] buttons;
}
