using UnityEngine;

/// <summary>
/// On each stage node of the map; SelectMap sets index. The node's button picks that stage for the
/// battle and asks whether to start it.
/// </summary>
public class stageButton : MonoBehaviour {

    public int index;

    public void SelectStage() {
        // BattleMgr reads the stage under both names.
        DataMgr.Instance.current_selected_stageIndex = index;
        DataMgr.Instance.currentSelecteStageIndex = index;
        UIMgr.Instance.ReadyToBattle();
    }
}
