/*
 * Shows quitPopup every frame Escape (the Android back key) is held; QuitGame exits the
 * application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainManager : MonoBehaviour {
    public GameObject quitPopup;

    void Start () {

    }
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKey(KeyCode.Escape))
        {
            quitPopup.SetActive(true);
        }
    }

    public void QuitGame()
    {
        Application.Quit();
    }
}
