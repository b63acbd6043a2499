/*
 * Builds MissionManager with its window, new-mission icon and AdsManager, then points it at
 * managers the other parts made, through cry's and dataManager's fields and by type search, so
 * those parts must have run first.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class IdleScene
{
    /// <summary>
    /// Missions: MissionManager with its fourteen gauges and claim blocks, the mission icon, the
    /// managers it reads and AdsManager, whose ShowRewardedAd is what a skill's ad button presses.
    /// </summary>
    static partial void BuildMissions()
    {
        GameObject missionsGo = CoreChild(root, "MissionManager", true);
        MissionManager missions = missionsGo.AddComponent<MissionManager>();
        MissionUIManager ui = missionsGo.AddComponent<MissionUIManager>();
        ui.gage = new Image[14];
        ui.buttonBlock = new GameObject[14];
        GameObject window = CoreChild(canvas, "MissionWindow", true);
        for (int i = 0; i < 14; i++)
        {
            // Fourteen gauges, each made at 0 with a claim block beside it.
            ui.gage[i] = SkillsGauge("MissionGage" + i, window, 0f);
            ui.buttonBlock[i] = CoreChild(window, "MissionBlock" + i, true);
        }
        ui.collectElfMissionText = CoreChild(window, "CollectElfMissionText", true).AddComponent<Text>();
        ui.gardenLevelMissionText = CoreChild(window, "GardenLevelMissionText", true).AddComponent<Text>();
        ui.tearLevelMissionText = CoreChild(window, "TearLevelMissionText", true).AddComponent<Text>();
        missions.uiManager = ui;
        missions.missionNewIcon = CoreChild(canvas, "MissionNewIcon", false);
        missions.adsManager = CoreChild(root, "AdsManager", true).AddComponent<AdsManager>();

        missions.elfManager = cry.elfManager;
        // Stays null when there is no elf manager.
        missions.elfMgrManager = cry.elfManager != null ? cry.elfManager.mgrManager : null;
        missions.gardenManager = cry.gardenManager;
        missions.skillManager = cry.skillManager;
        missions.noonaManager = cry.noonaManager;
        // Inactive objects count too; null if no such manager exists.
        missions.decoManager = Object.FindObjectOfType<DecoManager>(true);
        missions.elfCostumeManager = Object.FindObjectOfType<ElfCostumeManager>(true);
        missions.storyManager = dataManager.storyManager;
        dataManager.missionDataManager.missionManager = missions;
    }
}
