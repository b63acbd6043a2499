/*
 * Only logs a debug message when clicked; Start and Update are empty.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainBGController : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }

    void OnMouseDown()
    {
        Debug.Log("대박2");
    }
}
