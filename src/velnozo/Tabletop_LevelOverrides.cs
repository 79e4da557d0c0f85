using UnityEngine;
using System;

using tabletop;

namespace velnozo {
//data
[System.Serializable]
public class CameraLimitsOverrideData {
    /// <summary>
    /// Bounds copied to the camera in Start only when enableOverride is set; otherwise the camera
    /// keeps its own limits.
    /// </summary>
    public bool enableOverride = false;
    public int minX = -4;
    public int maxX = 4;
    public int minZ = -7;
    public int maxZ = 7;
}

[System.Serializable]
public class MiscOverrideData {
    [Tooltip("If enabled the game returns to story on battle loss rather than restarting the battle")]
    public bool continueGameOnLoss = false;
    public string continueOnLossBlockName;
    [Tooltip("1,2,3 Used for levelling a character up to the right level to test the battle")]
    public int levelUpDebugVal = 0;
    /// <summary>
    /// Reaching the round count ends the battle; its Fungus block name is written into the same
    /// continueOnLossBlockName field as the loss block.
    /// </summary>
    [Tooltip("If greater than zero the battle will be end with a win after this number of rounds")]
    public int endAfterRounds = 0;
    public string endAfterRoundsBlockName;
    public bool enableTutorial = false;
}

[System.Serializable]
public class InitialBindingOverrideData {
    public bool enableOverride = false;
    public int druidBoundForTurns = 0;
    public int fighterBoundForTurns = 0;
    public int rangerBoundForTurns = 0;
    public int clericBoundForTurns = 0;
    public int rogueBoundForTurns = 0;
    public int barbarianBoundForTurns = 0;
    public int bardBoundForTurns = 0;
}

[System.Serializable]
public class SpawningData {
    public bool enableOverride = false;
    public SpawningElement[] spawningElements;
}

[System.Serializable]
public class SpawningElement {
    public Tabletop_character Character;
    /// <summary>
    /// Destroys the character's GameObject at Start; other settings on the same element still run
    /// afterwards.
    /// </summary>
    [Tooltip("Actually destroy the character")]
    public bool disable = false;
    public bool spawnAfterDelay = false;
    public int turnDelay = 0;
    /// <summary>
    /// Fraction of healthPoints to start with; 0.5 on a 4 HP character starts it at 2.
    /// </summary>
    [Range(0f, 1f)]
    public float startHitPoints = 1f;
}

//main
public class Tabletop_LevelOverrides : MonoBehaviour {

    [Header("Camera Limits")]
    public CameraLimitsOverrideData camLimits;
    [Header("Misc")]
    public MiscOverrideData misc;
    [Header("Initial Turn Skipping")]
    public InitialBindingOverrideData initialSkipTurns;
    [Header("Spawning")]
    public SpawningData spawning;

    [Header("Description")]
    [TextArea(3,5)]
    public string description;


     void Start() {
            if(camLimits.enableOverride) {
                Tabletop_camera.instance.limitMinX = camLimits.minX;
                Tabletop_camera.instance.limitMaxX = camLimits.maxX;
                Tabletop_camera.instance.limitMinZ = camLimits.minZ;
                Tabletop_camera.instance.limitMaxZ = camLimits.maxZ;
            }

            // Always assigned, so a level without this ticked turns continue-on-loss off even if
            // the manager had it on.
            Tabletop_manager.instance.continueGameOnLoss = misc.continueGameOnLoss;
            if(misc.continueGameOnLoss) {
                Tabletop_manager.instance.continueOnLossBlockName = misc.continueOnLossBlockName;
            }
            if(misc.enableTutorial) {
                Tabletop_manager.instance.tutorial.enableTutorial = true;
            }

            // Only 1 to 3 are passed on; 0 and anything above 3 leave the stored target untouched.
            if(misc.levelUpDebugVal > 0 && misc.levelUpDebugVal < 4) {
                PersistDataStore.instance.loadLevelTarget = misc.levelUpDebugVal;
            }
            if(initialSkipTurns.enableOverride) {
                Tabletop_manager.instance.druidBoundForTurns = initialSkipTurns.druidBoundForTurns;
                Tabletop_manager.instance.fighterBoundForTurns = initialSkipTurns.fighterBoundForTurns;
                Tabletop_manager.instance.rangerBoundForTurns = initialSkipTurns.rangerBoundForTurns;
                Tabletop_manager.instance.clericBoundForTurns = initialSkipTurns.clericBoundForTurns;
                Tabletop_manager.instance.rogueBoundForTurns = initialSkipTurns.rogueBoundForTurns;
                Tabletop_manager.instance.barbarianBoundForTurns = initialSkipTurns.barbarianBoundForTurns;
                Tabletop_manager.instance.bardBoundForTurns = initialSkipTurns.bardBoundForTurns;
                // Called after all seven counts are set so skipping is applied from the complete
                // set.
                Tabletop_manager.instance.SetInitSkipping();
            }
            if(misc.endAfterRounds > 0) {
                Tabletop_manager.instance.endBattleAfterRounds = true;
                Tabletop_manager.instance.endBattleRoundsCount = misc.endAfterRounds;
                // Overwrites any loss block name set above, so when both are used the
                // end-after-rounds block wins.
                Tabletop_manager.instance.continueOnLossBlockName = misc.endAfterRoundsBlockName;
            }


            // Spawn settings carried over from the previous scene replace the inspector values for
            // matching characters, then are cleared so they apply to one battle only.
            if(PersistDataStore.instance.setSpawnOverrides) {
                if(PersistDataStore.instance.spawnOverrides.Count > 0) {
                    for(int i=0; i<PersistDataStore.instance.spawnOverrides.Count; i++) {
                        for(int j=0; j<spawning.spawningElements.Length; j++) {
                            // Matches on CharacterSelection; if several elements share one, all
                            // are overwritten, and entries with no match are dropped.
                            if(PersistDataStore.instance.spawnOverrides[i].characterSelection == spawning.spawningElements[j].Character.character) {
                                spawning.spawningElements[j].disable = PersistDataStore.instance.spawnOverrides[i].disable;
                                spawning.spawningElements[j].spawnAfterDelay = PersistDataStore.instance.spawnOverrides[i].spawnAfterDelay;
                                spawning.spawningElements[j].startHitPoints = PersistDataStore.instance.spawnOverrides[i].startHitPoints;
                                spawning.spawningElements[j].turnDelay = PersistDataStore.instance.spawnOverrides[i].turnDelay;
                            }
                        }
                    }
                    PersistDataStore.instance.spawnOverrides.Clear();
                }
                PersistDataStore.instance.setSpawnOverrides = false;
            }
            // Persisted overrides above are written even when enableOverride is off, but only take
            // effect when it is on.
            if(spawning.enableOverride && spawning.spawningElements.Length > 0) {
                for(int i=0; i<spawning.spawningElements.Length; i++) {
                    if(spawning.spawningElements[i].disable) {
                        Destroy(spawning.spawningElements[i].Character.gameObject);
                    }
                    if(spawning.spawningElements[i].spawnAfterDelay) {
                        // Deactivating fires OnDisable, taking the character out of
                        // characterInstances until it is spawned from delaySpawnCharacters.
                        spawning.spawningElements[i].Character.gameObject.SetActive(false);
                        spawning.spawningElements[i].Character.spawnDelayCounter = spawning.spawningElements[i].turnDelay;
                        Tabletop_manager.instance.delaySpawnCharacters.Add(spawning.spawningElements[i].Character);
                    }
                    // Approximately skips float noise around 1 so full health keeps whatever
                    // healthPointsCurrent the prefab already has.
                    if(!Mathf.Approximately(spawning.spawningElements[i].startHitPoints, 1f)) {
                        spawning.spawningElements[i].Character.healthPointsCurrent = spawning.spawningElements[i].Character.healthPoints * spawning.spawningElements[i].startHitPoints;
                    }
                }
            }

     }

}
}
