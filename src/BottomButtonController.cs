using UnityEngine;

/// <summary>
/// Tapping this object's collider shows or hides popupWindow.
/// </summary>
public class BottomButtonController : MonoBehaviour {

    public GameObject popupWindow;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnMouseDown()
    {
        Debug.Log("hihi");
        if (popupWindow.active == false)
        {
            popupWindow.SetActive(true);
        }
        else
        {
            popupWindow.SetActive(false);
        }
        
    }
}
