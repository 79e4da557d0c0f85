/*
 * Keeps the state that must outlive scene changes in one object, which other scripts reach through
 * PersistDataStore.instance. Its Awake keeps the first store and removes any later duplicate, so
 * values written before a scene load are the ones read after it. Besides plain fields, it drives
 * two shared UI pieces, the selector window and the reaction particles, and records route
 * completion per main character.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace tabletop
{
    /// <summary>
    /// Save progress per save slot, in chapters.
    /// </summary>
    [Serializable]
    public class SaveProgressInfo
    {
        public int progressAlpha;
        public int progressBravo;
        public int progressCharlie;
        public int progressDelta;
        public int progressEcho;
    }

    /// <summary>
    /// Persistent singleton holding what lasts across scene loads: spawn overrides for the next
    /// battle, the block to resume at, the save slot and its progress, route completion and the
    /// minigame result.
    /// </summary>
    public class PersistDataStore : MonoBehaviour
    {
        public enum MainCharacter
        {
            Judah,
            Garreth,
            Maria,
            Ailyyn,
            Edith
        }

        public enum ReactionType
        {
            Smile,
            Frown
        }

        public static PersistDataStore instance;

        [Header("Input")]
        public eInputLastUsed controlType;

        [Header("Battle")]
        public bool setSpawnOverrides;
        public List<SpawningSetElement> spawnOverrides = new List<SpawningSetElement>();
        public int tabletopClass;                   // 0 druid, 1 fighter, 2 ranger
        public int loadLevelTarget;

        [Header("Story")]
        public FungusVarInfo fungusVariables;
        public string blockToResumeAt;
        public MinigameManager_Script.Minigame minigameToLoad;
        /// <summary>
        /// The band a minigame leaves for the story: 0 below its okay threshold, 1 okay, 2 good.
        /// </summary>
        public int minigameResult;
        [HideInInspector] public bool[] routesComplete = new bool[5];      // one per MainCharacter

        [Header("Save Slots")]
        public string saveSlotName;
        public string chapterNameA;
        public string chapterNameB;
        public string chapterNameC;
        public string chapterNameD;
        public string chapterNameE;
        public SaveProgressInfo progressOpen;

        [Header("UI")]
        public StsSelectorInfo stsSelector;
        public ConsequenceInfo consequence;

        void Awake()
        {
            // The first store to wake becomes the instance and is kept across scene loads. A later
            // one destroys its own object, so the data stays in the first.
            if (instance == null)
            {
                instance = this;
            }
            else if (instance != this)
            {
                Destroy(this.gameObject);
            }

            DontDestroyOnLoad(this.gameObject);
        }

        public void StsSetWindow(bool _usingWindow, int _windowWidth, int _moveSpeed)
        {
            stsSelector.usingWindow = _usingWindow;
            stsSelector.windowWidth = _windowWidth;
            stsSelector.moveSpeed = _moveSpeed;
        }

        public void ShowStsSelector(string _valueText, string _buttonText)
        {
            // Opening the selector also sets stsActive, which no method of this class clears.
            stsSelector.stsSelectorCanvas.gameObject.SetActive(true);
            stsSelector.tmpValueText.text = _valueText;
            stsSelector.tmpButtonText.text = _buttonText;
            stsSelector.stsActive = true;
        }

        public void ConseqenceDisplay(MainCharacter _character, ReactionType _reaction)
        {
            consequence.reactionCanvas.gameObject.SetActive(true);
            if (_reaction == ReactionType.Smile)
                consequence.particleMat.mainTexture = consequence.smileFace;
            else
                consequence.particleMat.mainTexture = consequence.frownFace;
            // particleMat is one material, so the texture swap comes before Emit and the new
            // particles show the chosen face.
            consequence.reactionPS.Emit(consequence.regularSpawnCount);
        }

        public void SetRouteComplete(MainCharacter _character, bool _complete)
        {
            // The enum value is the index: routesComplete has five entries, one per MainCharacter
            // value, from 0 to 4.
            routesComplete[(int)_character] = _complete;
        }
    }
}
