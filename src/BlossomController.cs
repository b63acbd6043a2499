/*
 * Moves a blossom down by 0.01 units every frame until its first collision, where it stops.
 * Clicking it shows rising text, adds twice GameManager's tearPoint to the sum, refreshes the bar,
 * the point icon and the new-icon check, then destroys the blossom.
 */
using UnityEngine;

public class BlossomController : MonoBehaviour {

    public GameObject tearPointText;
    public bool isCollided;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
        if(isCollided == false)
        {
            transform.Translate(0, -.01f, 0);
        }
	}

    void OnCollisionEnter(Collision collision)
    {
        if (isCollided == false)
        {
            isCollided = true;
        }
    }

    void OnMouseDown()
    {
        GameManager.Instance.MakeRisingTextForBlossom(tearPointText, this.transform.position);
        GameManager.Instance.AddTearPointToSum(2 * GameManager.Instance.tearPoint);
        GameManager.Instance.RefreshBar();
        GameManager.Instance.RefreshSumPointIconValue();
        GameManager.Instance.ChekNewIcon();
        Destroy(this.gameObject);
    }
}
