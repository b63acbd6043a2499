using UnityEngine;

/// <summary>
/// Builds the card game's scenes in code: "maintitle" (title and stage map), "garden", "ready2battle"
/// and "battle". DataMgr and UIMgr are made once and kept across loads.
/// </summary>
public static partial class CardScenes
{
    static partial void BuildStageMap(GameObject canvas);
}
