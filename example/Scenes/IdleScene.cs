using UnityEngine;

/// <summary>
/// Builds the idle game's scene ("Idle") in code, as the editor's scene would hold it: CryDataTest,
/// GlobalWord, the data manager and every manager the idle game needs. Each part of the game
/// builds its own objects in its own file (IdleScene.Part.cs).
/// </summary>
public static partial class IdleScene
{
    public static GameObject root;
    public static CryDataTest cry;
    public static GameObject canvas;
    public static DataManager dataManager;

    [Scene("Idle")]
    public static void Build()
    {
        BuildCore();
        BuildElves();
        BuildDecoNoonaStory();
        BuildGardenMaking();
        BuildSkills();
        BuildMissions();
    }

    static partial void BuildCore();
    static partial void BuildElves();
    static partial void BuildDecoNoonaStory();
    static partial void BuildGardenMaking();
    static partial void BuildSkills();
    static partial void BuildMissions();
}
