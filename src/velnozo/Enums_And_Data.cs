/*
 * Plain serializable data holders for a Unity tabletop battle scene, so the inspector can edit and
 * save them. InterfaceData gathers UI references and tuning values, and TutorialData and
 * TurnOrderData keep runtime state in fields hidden from the inspector. AbilityData and
 * CharacterLoadout store three copies of each stat, under Hard, Normal and Easy headers. The audio
 * and battle-animation classes are lookup tables. None of these classes has methods, so other code
 * reads and writes every public field directly.
 */
namespace velnozo
{
    [System.Serializable()]
    public class InterfaceData
    {
        /// <summary>
        /// An enum nested inside InterfaceData, so outside code names it
        /// InterfaceData.CamBehaviour; its declaration order sets the integer values 0, 1 and 2.
        /// </summary>
        public enum CamBehaviour
        {
            NoAutoMove,
            CharChangeOnly,
            FullAutoCam,
        }

        public UnityEngine.UI.Image xboxCursorImage;
        public TMPro.TextMeshProUGUI nextTurnText;
        public TMPro.TextMeshProUGUI turnPhaseText;
        public UnityEngine.UI.Button nextTurnButton;
        public UnityEngine.GameObject abilitiesParent;
        public AbilityElement[] abilityElements;
        /// <summary>
        /// A LayerMask is a bit field of Unity layers; a raycast given this mask reports hits only
        /// on colliders whose layer bit is set, so an empty mask reports no hits.
        /// </summary>
        public UnityEngine.LayerMask tileSelectRaycastMask;
        public float controllerMoveSpeed = 1.0f;

        [UnityEngine.Header("Loading & Processing UI")]
        public UnityEngine.UI.Image proccessingImage;
        /// <summary>
        /// Only a multiplier is stored here, with a default of 10; no rotation rule is defined in
        /// this class.
        /// </summary>
        public float proccessingRotateMult = 10.0f;
        [UnityEngine.Tooltip("The amount of time it takes to animate the colour of the proccessing icon " +
            "through the full rainbow")]
        public float proccessingColourAnimateTime = 5.0f;

        /// <summary>
        /// The loading delay and fade defaults are 1 and 2, in whatever time unit the reading code
        /// uses; nothing here checks them against zero or negative values.
        /// </summary>
        public float loadingInitialDelay = 1.0f;
        public float loadingFadeTime = 2.0f;

        public float rfiTextDisplayTime = 1.0f;
        public float rfiTextFadeTime = 0.3f;

        [UnityEngine.Header("Initiative Roll")]
        public TMPro.TextMeshProUGUI rollInitiativeText;
        /// <summary>
        /// Hidden from the inspector because it is runtime state, not a designer setting.
        /// </summary>
        [UnityEngine.HideInInspector]
        public bool diceShowing;
        public bool forceQuickMode;

        [UnityEngine.Header("Battle Over UI")]
        public UnityEngine.GameObject gameOverParent;
        public TMPro.TextMeshProUGUI gameOverDescription;
        public UnityEngine.GameObject debugMenuParent;
        public UnityEngine.UI.Button restartButton;
        public Fungus.WriterAudio[] fungusWriters;

        [UnityEngine.Header("Character Effects UI")]
        public TMPro.TextMeshProUGUI[] characterEffectTexts;

        public Fungus.Character protagTabletopCharacter;

        [UnityEngine.Header("Range Highlight")]
        public UnityEngine.GameObject rangeTile;
        /// <summary>
        /// Five separate fields, not an array, so code that picks a scale by tile count must map
        /// each count to a field by hand, and no field exists for counts above five.
        /// </summary>
        public float scaleOneTiles;
        public float scaleTwoTiles;
        public float scaleThreeTiles;
        public float scaleFourTiles;
        public float scaleFiveTiles;

        [UnityEngine.HideInInspector]
        public System.Collections.Generic.List<TurnOrderData> turnOrderDisplays = new System.Collections.Generic.List<TurnOrderData>();
        [UnityEngine.Header("Turn Order Display")]
        public UnityEngine.UI.Button sourceButton;
        public float speechDisplayTime = 5.0f;
        public float speechFadeTime = 1.0f;
        public UnityEngine.Color turnHighlightColor;
        public UnityEngine.Color inactiveColor;
        public UnityEngine.Color playerColor;
        public UnityEngine.Color friendColor;
        public UnityEngine.Color foeColor;

        /// <summary>
        /// The defaults are green for full segments and red for partial ones, and the inspector can
        /// override both.
        /// </summary>
        public UnityEngine.Color hpFullSegColour = UnityEngine.Color.green;
        public UnityEngine.Color hpPartialSegColour = UnityEngine.Color.red;
        [UnityEngine.Header("Character 3D Info")]
        public bool hpBarBorderlessMode;
        /// <summary>
        /// Defaults to 1; as an int multiplier, a value of zero or less would give a texture size
        /// that is not positive.
        /// </summary>
        public int hpBarTexResMultiplier = 1;
        public UnityEngine.FilterMode hpBarTexFilterMode;
        [UnityEngine.Tooltip("Width of the divisions between segments")]
        public int hpBarSize = 2;

        [UnityEngine.Header("User Settings")]
        [UnityEngine.Tooltip("Camera auto tweening when character changes, targets etc")]
        public CamBehaviour camAutoMove;
        [UnityEngine.Tooltip("If unchecked only show character names when highlighted. Otherwise they are always shown")]
        public bool alwaysShow3dNames;
        [UnityEngine.Tooltip("If unchecked only show character healthbars when highlighted. Otherwise they are always shown")]
        public bool alwaysShowHealthbars;
        [UnityEngine.Tooltip("Enables the physics based player roll, character call-outs and other things that take more time")]
        public bool initiativeSlowMode;

        [UnityEngine.Header("Menu")]
        public UnityEngine.GameObject menuCanvas;
        public UnityEngine.UI.Button menuButton;
    }

    [System.Serializable()]
    public class TutorialData
    {
        public UnityEngine.GameObject parent;
        public bool enableTutorial;
        [UnityEngine.HideInInspector]
        public bool forceEnable;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Button ContinueButton;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image currentBackground;
        [UnityEngine.HideInInspector]
        public System.Collections.Generic.List<UnityEngine.UI.Image> currentHighlights;

        public TutorialElement[] tutorialElements;
        /// <summary>
        /// Both progress ints start at 0, and nothing in this class keeps them within the length of
        /// tutorialElements.
        /// </summary>
        [UnityEngine.HideInInspector]
        public int currentTutElement;
        [UnityEngine.HideInInspector]
        public int lastTutElement;
    }

    [System.Serializable()]
    public class TutorialElement
    {
        /// <summary>
        /// Each element holds three alternative text objects, plus one background and any number of
        /// highlight images.
        /// </summary>
        public UnityEngine.GameObject text;
        public UnityEngine.GameObject textXbox;
        public UnityEngine.GameObject textPs4;
        public UnityEngine.UI.Image background;
        public UnityEngine.UI.Image[] highlights;
    }

    [System.Serializable()]
    public class AbilityElement
    {
        public UnityEngine.UI.Button button;
        public TMPro.TextMeshProUGUI title;
        public TMPro.TextMeshProUGUI description;
        public UnityEngine.UI.Button activateButton;
        public TMPro.TextMeshProUGUI activateText;
    }


    [System.Serializable()]
    public class TurnOrderData
    {
        /// <summary>
        /// Links a CharacterSelection with the UI pieces that show it in the turn order, plus an
        /// int ID kept alongside.
        /// </summary>
        public CharacterSelection character;
        public int charObjID;
        public UnityEngine.UI.Button parentButton;
        public UnityEngine.UI.Image borderImage;
        public UnityEngine.UI.Image borderTargetImage;
        public UnityEngine.UI.RawImage bigRawImage;
        public UnityEngine.UI.Image backImage;
        public UnityEngine.UI.Image healthBarImage;
        public UnityEngine.UI.RawImage healthBarRawImage;
        public UnityEngine.Texture2D healthBarSegmentTex;
        public UnityEngine.UI.Image speechImage;
        public TMPro.TextMeshProUGUI speechTmPro;
        [UnityEngine.HideInInspector]
        public UnityEngine.Coroutine speechHide;
        /// <summary>
        /// These two ints are a stored size, kept beside the segment texture for the health bar.
        /// </summary>
        public int hpSizeX;
        public int hpSizeY;
    }

    [System.Serializable()]
    public class AbilityData
    {
        /// <summary>
        /// Defaults to 999 rather than 0, so a new entry does not start at the zero value.
        /// </summary>
        public int baAnimID = 999;
        public string abilityNameIndex;
        public string abilityName;
        public AbilityBaseType abilityType;
        public int abilityAoe;
        public int abilityDuration;
        /// <summary>
        /// The unsuffixed A/B/C values sit under the Hard header, and the Norm and Easy suffixes
        /// repeat the same three slots. Together they make three parallel sets, and this class does
        /// not pick which set applies.
        /// </summary>
        [UnityEngine.Header("Hard")]
        public int affectValA;
        public float affectValB;
        public float affectValC;
        [UnityEngine.Header("Normal")]
        public int affectValANorm;
        public float affectValBNorm;
        public float affectValCNorm;
        [UnityEngine.Header("Easy")]
        public int affectValAEasy;
        public float affectValBEasy;
        public float affectValCEasy;
        public int range;
        public AbilityTargetType targetType;
        public string activateText;
        public string flyoffText;
        public string description;

    }

    [System.Serializable()]
    public class CharacterInstance
    {
        /// <summary>
        /// Unlike CharacterLoadout, an instance holds a single set of stats with no difficulty
        /// tiers. It also keeps its source character and turn picture alongside them.
        /// </summary>
        public Tabletop_character sourceCharacter;
        public CharacterSelection character;
        public UnityEngine.Texture turnPic;
        public int[] abilities;
        public float healthPoints;
        public float movementRange;
        public int defence;
        public int power;
    }

    [System.Serializable()]
    public class CharacterLoadout
    {
        public string charName;
        public CharacterSelection characterSelection;
        public int[] abilities;
        /// <summary>
        /// Loadout stats repeat in three tiers: the unsuffixed fields under Hard, then the Norm and
        /// Easy copies, each with the same four stats.
        /// </summary>
        [UnityEngine.Header("Hard")]
        public float healthPoints;
        public float movementRange;
        public int defence;
        public int power;
        [UnityEngine.Header("Normal")]
        public float healthPointsNorm;
        public float movementRangeNorm;
        public int defenceNorm;
        public int powerNorm;
        [UnityEngine.Header("Easy")]
        public float healthPointsEasy;
        public float movementRangeEasy;
        public int defenceEasy;
        public int powerEasy;
    }

    /// <summary>
    /// The wizard's data file: its abilities and character loadouts as lists.
    /// </summary>
    [System.Serializable()]
    public class AbilityCharacterData
    {
        /// <summary>
        /// Neither list is created here, so a new instance built in code has both as null until
        /// they are assigned or filled by deserialization.
        /// </summary>
        public System.Collections.Generic.List<AbilityData> abilitiesList;
        public System.Collections.Generic.List<CharacterLoadout> characterLoadouts;
    }

    [System.Serializable()]
    public class AbilityAudio
    {
        /// <summary>
        /// An entry holds both an int index and a name, and nothing here keeps the two in
        /// agreement.
        /// </summary>
        public int abilityIndex;
        public string abilityName;
        public UnityEngine.AudioClip[] audioClips;
    }

    [System.Serializable()]
    public class AudioData
    {
        public Tabletop_audio_data data;
        /// <summary>
        /// Two separate AudioSource references, one named 2D and one named 3D, kept beside the
        /// shared audio data.
        /// </summary>
        public UnityEngine.AudioSource audioSource2D;
        public UnityEngine.AudioSource audioSource3D;
    }

    [System.Serializable()]
    public class BattleAnimData
    {
        public BattleAnimSubElement[] battleAnims;
    }

    [System.Serializable()]
    public class BattleAnimSubElement
    {
        public string baName;
        public int ID;
        /// <summary>
        /// Defaults to 1 per animation entry; each entry carries its own name, int ID and list of
        /// elements.
        /// </summary>
        public float duration = 1.0f;
        public BattleAnimElement[] elements;

    }

    [System.Serializable()]
    public class BattleAnimElement
    {
        public enum PosBase
        {
            Target,
            Attacker,
        }
        /// <summary>
        /// PosBase has only two values, so this field can name only the target or the attacker; the
        /// offset, particle system and clip are stored with it.
        /// </summary>
        public PosBase poseBase;
        public UnityEngine.Vector3 offset;
        public UnityEngine.ParticleSystem particleSystem;
        public UnityEngine.AudioClip audioClip;
    }
}
