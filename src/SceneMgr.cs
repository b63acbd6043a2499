using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Moves between the card game's scenes ("maintitle", "garden", "ready2battle", "battle"); kept
/// across loads like DataMgr and UIMgr.
/// </summary>
public class SceneMgr : MonoBehaviour
{
    public static SceneMgr Instance = null;

    void Awake()
    {
        if (Instance != null)
            Destroy(gameObject);
        else
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    /// <summary>
    /// The next scene follows the state the player confirmed: a chosen stage goes to the
    /// battle-ready screen and from there to the battle; leaving the garden goes to the title;
    /// continuing from the title, leaving or ending a battle go to the garden.
    /// </summary>
    public void LoadScene()
    {
        switch (DataMgr.Instance.currentState)
        {
            case DataMgr.State.ready2battle:
                SceneManager.LoadScene(SceneManager.GetActiveScene().name == "ready2battle" ? "battle" : "ready2battle");
                break;
            case DataMgr.State.garden:
            case DataMgr.State.garden_pause:
                LoadScene_mainTitle();
                break;
            default:
                SceneManager.LoadScene("garden");
                break;
        }
    }

    public void LoadScene_mainTitle()
    {
        DataMgr.Instance.currentState = DataMgr.State.title;
        UIMgr.Instance.UISET_MainMenu();
        SceneManager.LoadScene("maintitle");
    }
}
