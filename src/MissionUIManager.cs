using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the mission window's gauges and claim-button blocks, one per mission, and the texts of
/// the missions whose goal moves.
/// </summary>
public class MissionUIManager : MonoBehaviour
{
    public Image[] gage;
    public GameObject[] buttonBlock;
    public Text collectElfMissionText;
    public Text gardenLevelMissionText;
    public Text tearLevelMissionText;
}
