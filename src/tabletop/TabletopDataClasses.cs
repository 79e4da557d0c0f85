using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using velnozo;     // For the CharacterSeleciton enum

namespace tabletop
{
    #region REGULAR DATA CLASSES
    

    [System.Serializable]
    public class DiceAlignData
    {
        public Transform alignTransform;
        /// <summary>
        /// Face value that goes with alignTransform; it stays at zero until it is set in the
        /// Inspector.
        /// </summary>
        public int faceValue = 0;
    }

    [System.Serializable]
    public class OptionsInfo
    {
        public Canvas optionsCanvas;
        public TMP_Dropdown qualityDropdown;
        public TMP_Dropdown resolutionDropdown;
        public TMP_Dropdown autoCamDropdown;
        public Toggle fullscreenToggle;
        public Toggle hideCursorToggle;
        public Toggle debugOptionsToggle;
        public Toggle skipTabletopToggle;
        public Toggle boringSadToggle;
        public Slider writerVolSlider;
        public Slider musicVolSlider;
        public Slider fxVolSlider;
        public Slider ambienceVolSlider;
        public Toggle battleAlwaysShowNamesToggle;
        public Toggle battleAlwaysHpBarsToggle;
        public Toggle battleQuickRollToggle;
        public Toggle battleForceTutorialToggle;
        public TMP_Dropdown battleDifficultyDropdown;
        public Button returnButton;
       
        [Header("Sound - Clicks")]
        public AudioSource clickAudioSource;
        public AudioClip[] clickClips;
        /// <summary>
        /// pitchMin and pitchMax are used only when this is set, and pitchMin should not be greater
        /// than pitchMax.
        /// </summary>
        public bool varyPitchForRandom;
        public float pitchMin;
        public float pitchMax;
    }

    [System.Serializable]
    public class StsSelectorInfo
    {
        public Canvas stsSelectorCanvas;
        public RectTransform selectorRectTransform;
        public TextMeshProUGUI tmpValueText;
        public GameObject selectorBar;
        public Button approveButton;
        public TextMeshProUGUI tmpButtonText;
        public ParticleSystem highlightPS;
        [HideInInspector]
        public bool stsActive; 
        [HideInInspector]
        public bool movingRight; // Is the selector slider bar moving right?  (Otherwise moving LEFT)
        [HideInInspector]
        public bool stsFiredThisFrame;
        public int horLimit; // Horizontal reach of the slider bar on the selector
        public float moveSpeed; // How fast the bar will scroll at the start
        [HideInInspector]
        public float moveSpeedDefault;
        [HideInInspector]
        public Vector3 selectorPos;
        [HideInInspector]
        public Vector3 fxPos;
        /// <summary>
        /// Bar position mapped to a value; resultNormalised holds it on a 0-1 scale, and both start
        /// at zero until the selector runs.
        /// </summary>
        public float result = 0.0f; // Value representation of X Position of the middle of the slider bar - used for determining success, setting charging values for an attack/skill etc.
        public float resultNormalised = 0.0f; 
        public Image windowImage;
        /// <summary>
        /// Measured in the same units as horLimit, so the window stays inside the bar's reach only
        /// while windowCentre plus or minus half of windowWidth lies within plus or minus horLimit.
        /// </summary>
        public int windowCentre; // Horizontal centre of the result window (from the centre of the selector's visual dimensions)
        public int windowWidth; // Horizontal width of the result window
        public bool usingWindow; // Is the window active for now?  (Should be just for character's turns)
       

    }

    [System.Serializable]
    public class CharStatsData
    {
        public CharacterSelection character;
        public int health;
        public int speed;
        public int defence;
        public int power;
    }

    [System.Serializable]
    public class CharPartyLevelData
    {
        public CharacterSelection character;
        /// <summary>
        /// The unsuffixed fields hold the Hard values, next to the Norm and Easy sets below.
        /// </summary>
        [Header("Hard")]
        public int health;
        public int speed;
        public int defence;
        public int power;
        // Normal Values
        [Header("Norm")]
            public int healthNorm;
        public int speedNorm;
        public int defenceNorm;
        public int powerNorm;
        [Header("Easy")]
        public int healthEasy;
        public int speedEasy;
        public int defenceEasy;
        public int powerEasy;
        /// <summary>
        /// The Inspector clamps this to 0-3; a value set from script is not clamped.
        /// </summary>
        [Range (0,3)]
        public int level; // A level of 0 = base stats with no improvements possible
        public int newAbility; // If the character's level is increased, does it unlock a new ability? (this can be shown to the player)

    }

    [System.Serializable]
    public class ConsequenceInfo
    {
        public Canvas reactionCanvas;
        public ParticleSystem reactionPS; // The particles for celebrating/mocking that will spawn at the end of a turn (above the combatant)
        [HideInInspector]
        public ParticleSystem.MainModule reactionPsMain;
        [HideInInspector]
        public ParticleSystem.EmissionModule reactionEmit;
        public int regularSpawnCount; // How many particles are emitted when we are NOT emitting a 'super' variant (less than a certain threshold
        public int superSpawnCount;
        public float psLifeTime; // How long the particles will be visible for before dissipating
        public Material particleMat;
        public Texture2D frownFace;
        public Texture2D smileFace;
        public Texture2D superFrownFace; // If the damage is above a certain value, the enemy will show a different response
        public Texture2D superSmileFace;
    }

    [System.Serializable]
    public class SpawningSetElement
    {
        public CharacterSelection characterSelection = 0; // The actual character(s) that may spawn
        /// <summary>
        /// Disabled entries stay in the list, so the index of every later entry is kept the same
        /// when one is switched off.
        /// </summary>
        public bool disable; // Make it so this isn't spawned (better than having to rearrange the list and potentially forget which index values come after the list is updated)
        public bool spawnAfterDelay;
        // Changing the turn this will spawn instead of TURN ZERO - note this will only work for characters that aren't initially set to active
        public int turnDelay;
        // Override for randomisation etc, if we always want the enemies of a given party to have certain starting HP
        [Range(0.0f, 1.0f)]
        public float startHitPoints = 1.0f;
    }
    
    // Data class for transferring relevant variables over to the Fungus dialogue
    [Serializable]
    public class FungusVarInfo
    {
        [Header("Main Flowchart")]
        public List<FungusBoolElement> mainBoolVars;
        public List<FungusIntElement> mainIntVars;
        public List<FungusStringElement> mainStringVars;

        [Header("Current Sub-chart")]
        public string subChartName;
        public List<FungusBoolElement> subBoolVars;
        public List<FungusIntElement> subIntVars;
        public List<FungusStringElement> subStringVars;
    }

    [Serializable]
    public class FungusBoolElement
    {
        /// <summary>
        /// Keys are matched against the names of the Fungus variables; duplicate keys in one list
        /// are not merged here.
        /// </summary>
        public string key;
        public bool value;
    }
    [Serializable]
    public class FungusIntElement
    {
        public string key;
        public int value;
    }
    [Serializable]
    public class FungusStringElement
    {
        public string key;
        public string value;
    }

    [Serializable]
    public class ControlTypeInfo
    {
        public GameObject canvasParent;
        public Image controlImage;
        public Sprite kbmSprite;
        public Sprite xboxSprite;
        public Sprite ps4Sprite;
        public float fadeTime;
        public float displayTime;
        [HideInInspector]
        public float timeSinceCursorAction;
        [HideInInspector]
        public bool forceShowCursor;
        /// <summary>
        /// Time in seconds without cursor use before the cursor is hidden, unless forceShowCursor
        /// is set.
        /// </summary>
        public float timeToAutoHideCursor = 5.0f;
        [HideInInspector]
        public bool hideCursorNotInUse = true;
    }

    [System.Serializable]
    public class FontSwappingInfo
    {
        [Header("Data")]
        [Tooltip("Describes all the font choices available including presets/styling")]
        public FontElement[] fontsData;
        [Tooltip("Describes the types of texts to be set: Names, Story Text, Menu's etc")]
        public FontSetElement[] textTypesToSet;
        [Tooltip("The index of the above types that is currently being edited")]
        public int textTypeEditingIndex;
        [Header("UI")]
        public GameObject fontTypeButtonSource;
        public GameObject fontStyleButtonSource;
        public TextMeshProUGUI nameExampleText;
        public TextMeshProUGUI storyExampleText;
        public TextMeshProUGUI[] fontTypes;
        public TextMeshProUGUI[] fontStyles;
    }
    [System.Serializable]
    public class FontElement
    {
        public string fontName;
        public TMP_FontAsset fontAsset;
        public Material[] presets;
    }
    [System.Serializable]
    public class FontSetElement
    {
        public FontSwapper.FontKey fontKey;
        /// <summary>
        /// Index into fontsData; it has to be in range, because an index past the end throws when
        /// the array is read.
        /// </summary>
        public int fontChoice; // Index of fonts in the above array
        /// <summary>
        /// Index into the presets of the chosen font only, so it has to be checked again whenever
        /// fontChoice changes.
        /// </summary>
        public int fontPresetChoice; // Index of just this font's presets
    }
    #endregion
}
