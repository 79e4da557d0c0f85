using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Fungus;
using TMPro;

namespace tabletop
{
    #region LevelUp
    /// <summary>
    /// Holds the level up screen's scene references and the points being spent before they are
    /// applied.
    /// </summary>
    [Serializable]
    public class CharacterLevelInfo
    {
        public Canvas levelCanvas;          // level up canvas

        /// <summary>
        /// Hidden while the level up screen is open so the title elements do not show through it.
        /// </summary>
        public GameObject titleParent;     // title scene elements, will be hidden when the level up screen opens

        public AbiltyCardElement abiltyCardChoiceA;
        public AbiltyCardElement abiltyCardChoiceB;
        public AbiltyCardElement previewCard;

        public RawImage avatarImage;        // portrait image showing the active avatar
        public RawImage avatarExpressionImage;        // portrait image showing the active avatar expression
        public TextMeshProUGUI classText;                // text indicating the class
        public TextMeshProUGUI statsText;                // text containing the character stats
        public TextMeshProUGUI[] abilityTexts;           // array of texts containing ability details for the available classes
               /// <summary>
               /// 99 is an out-of-range value meaning no ability has been added yet; any real
               /// ability index must stay below it.
               /// </summary>
               [HideInInspector] public int addedAbility = 99;         // the ability that was added to the player
        public TextMeshProUGUI abilityPointsText;        // text indicating the players available ability points
        public TextMeshProUGUI backstoryText;            // text containing the players backstory


        public Button addHealthButton;             // Health add button for the level up screen
        public Button addSpeedButton;              // Speed add button for the level up screen
        public Button addDefenceButton;            // Defence add button for the level up screen
        public Button addPowerButton;              // Power add button for the level up screen

        public Button removeHealthButton;        // Health remove button for the level up screen
        public Button removeSpeedButton;          // Speed remove button for the level up screen
        public Button removeDefenceButton;        // Defence remove button for the level up screen
        public Button removePowerButton;          // Power remove button for the level up screen

        public GameObject warningParent;       // level up screen warning message parent object
        public TextMeshProUGUI warningText;              // level up screen warning message text element

        /// <summary>
        /// Reset from pointsStart on each level up and spent by the add buttons, so it should never
        /// go below zero.
        /// </summary>
        [HideInInspector] public int pointsAvailable;          // player level up points available
        public int pointsStart;                 // base points available on level up

        /// <summary>
        /// Per-class lists of ability IDs that level up can offer as card choices.
        /// </summary>
        public int[] rangerUnlockables;
        public int[] druidUnlockables;
        public int[] fighterUnlockables;

        /// <summary>
        /// Points held back until the level up is confirmed; the remove buttons can only take back
        /// what these hold, so the base stats are never lowered.
        /// </summary>
        [HideInInspector] public int tempHealth;         // the amount of points added to health upon level up
        [HideInInspector] public int tempSpeed;          // the amount of points added to speed upon level up
        [HideInInspector] public int tempDefence;        // the amount of points added to defence upon level up
        [HideInInspector] public int tempPower;          // the amount of points added to power upon level up
        [HideInInspector] public int level;              // the players updated level amount
    }
    #endregion LevelUp

    #region saveload

    [Serializable]
    public class SaveLoadInfo
    {
        public CanvasGroup hudCanvasGroup;
        public GameObject menuParent;
        public GameObject saveLoadParent;       // save/load canvas

        /// <summary>
        /// Kept one second longer than the block's normal fade, so the next block is only tried
        /// after the fade has finished; a smaller value can start loading while the screen is still
        /// fading.
        /// </summary>
        public float loadScreenFadeTime = 3.0f;			// time to pause the load screen for before trying to load the next block , should be 1 second longer than the blocks normal fade time

        public TextMeshProUGUI slotPreviewName;               // save/load tooltip name text
        public TextMeshProUGUI slotPreviewDesc;               // save/load tooltip desc text
        public RawImage slotPreviewRawImage;             // save/load tooltip rawimage holding sprite

        public Button[] saveSlots;

        public GameObject saveFileSource;       // source Game Object for building
        /// <summary>
        /// Hidden and built at runtime from saveFileSource, so any entries set in the editor are
        /// not kept.
        /// </summary>
        [HideInInspector] public List<Button> saveFiles = new List<Button>();

        // save key
        public string saveFileKey = "AutoSaveFileAlpha";            // the key for the save file
        /// <summary>
        /// Compared against saveFileKey to tell when an existing save file is about to be
        /// overwritten.
        /// </summary>
        [HideInInspector] public string saveFileKeyCheck;          // key used to detect file overwrites
        /// <summary>
        /// Set when saveFileKey has been changed, so the new key is taken up before the next save.
        /// </summary>
        [HideInInspector] public bool canSetSaveKey;               // has the save file key been changed?
    }
    #endregion saveload


    #region PC/Mobile
    [Serializable]
    public class PcMobileDisplayInfo
    {
        [Tooltip("The PC Canvas - for messaging on the PC")]
        public GameObject pcCanvasParent;           // messaging canvas parent
        [Tooltip("The Mobile Canvas - for messaging on the Mobile")]
        public GameObject mobileCanvasParent;           // messaging canvas parent


        [Tooltip("PC TMP Source used for the threads")]
        public GameObject pcMsgSource;              // source TMP object for instantiating & building the threads
        [Tooltip("Mobile TMP Source used for the threads")]
        public GameObject mobileMsgSource;              // source TMP object for instantiating & building the threads
        [Tooltip("PC Parent of the TMP Messages")]
        public Transform pcMsgParent;               // parent object for the message text fields

        public RectTransform pcMsgScrollView;           // PC Message Thread scroll view
        /// <summary>
        /// The smaller height, used while a thread is open; pcScrollViewFullSizeY is the height
        /// when no thread is open, so it is normally the larger of the two.
        /// </summary>
        public int pcScrollViewSmallSizeY;                // pc message thread scroll view size when thread is active (Y axis)
        public int pcScrollViewFullSizeY;                // pc message thread scroll view size when no thread is active (Y axis)
        public Image pcMsgBorder;

        [Tooltip("Mobile Parent of the TMP Messages")]
        public Transform mobileMsgParent;           // parent object for the mobile message text fields

        public bool threadLoggingActive;            // shows if any thread logging is active
        public MsgSenderID activeThreadID;              // the active message thread id

        public Sprite protagIcon;                   // protag icon for messaging system
        public Color protagMsgColour;               // colour of the messages for the protag
        public Color otherMsgColour;

        [Tooltip("Pool of instantiated msg GO's")]
        public List<GameObject> pcMessagesPool;          // holds the pool of objects for messages - PC
        /// <summary>
        /// Number of message objects made at start up; a long thread may need more than this many.
        /// </summary>
        public int poolSizePC = 50;                     // size of the pool to instantiate at start up - PC

        [Tooltip("Pool of instantiated msg GO's")]
        public List<GameObject> mobileMessagesPool;      // pool of objects for messages - Mobile
        public int poolSizeMobile = 50;                 // size of pool to instantiate at start up - Mobile

        /// <summary>
        /// Needs one entry per character, set up in advance; the protag has no entry, so protag
        /// messages take protagIcon and protagMsgColour instead.
        /// </summary>
        [Tooltip("Stored Msg Data - Should be setup in advance with one entry per character except for the protag who has no entry")]
        public ThreadsParent[] messageThreads;     // the containers for the messages

        [Header("Inter-Date Display")]
        public GameObject interDateParent;          // inter-date canvas parent
        public Button nextDayButton;                        // the next day button that takes the player to the next date

        public GameObject[] profileParents;     	// the canvas elements that displays the profile - used to show/hide it
        public Button[] profileChatButtons;         // the chat button that appears with the profile to push the chat to that character

        /// <summary>
        /// Blocks run in array order when the player enters the date, so reordering the entries
        /// changes the order of the scenes.
        /// </summary>
        public string[] date1StartBlocks;       // array of start blocks to be used on that date / they are run in order upon the player entering a new date
        public string[] date2StartBlocks;
        public string[] date3StartBlocks;
        public string[] date4StartBlocks;
        public string[] nextDayStartBlocks;

        /// <summary>
        /// Scratch entry that message data is built into before it is stored in a thread.
        /// </summary>
        [HideInInspector] public ThreadData workerThreadData;        // building the msg data into this

        /// <summary>
        /// Index of the last message shown on the PC; the mobile view keeps its own index, so the
        /// two views advance separately.
        /// </summary>
        [HideInInspector] public int workerLastMsgIndex;
        [HideInInspector] public int workerLastMsgIndexMobile;      // mobile index
    }
    #endregion

    #region dice
    [System.Serializable]
    public class DiceInfo
    {
        public Canvas diceParentCanvas;
        public Rigidbody diceRigidbody;        // physical dice object

        [HideInInspector] public MeshRenderer diceRbMeshRenderer;   // physics dice mesh renderer
        /// <summary>
        /// Property blocks change the dice material per renderer, so the shared material asset is
        /// left as it is.
        /// </summary>
        [HideInInspector] public MaterialPropertyBlock diceRbPropBlock;  // physical dice prop block for materials

        public Transform diceRenderOnly;       // render only dice object

        [HideInInspector] public MeshRenderer diceRenderMeshRenderer;  // render only dice mesh renderer
        [HideInInspector] public MaterialPropertyBlock diceRenderPropBlock;  // render only prop block for materials

        /// <summary>
        /// Shader property ID, looked up once and reused so the property does not have to be found
        /// by name on every change.
        /// </summary>
        [HideInInspector] public int tintID;                        // shader part ID for turning on/off tint

        public Button rollInitDebugButton;            // debug roll button

        public ParticleSystem psOut;           // dice reading out particle system

        public TextMeshProUGUI randomTmpText;               // counts up random numbers when rolling
        [HideInInspector] public GameObject randomTextParent;       // parent object for the random count text

        public bool showDebugButton;                              // show the debug roll button

        public DiceRoll_SOClass diceRollData;           // scriptable object holding the dice data
        /// <summary>
        /// Index into the dice roll data, so it must stay within the entries held by diceRollData.
        /// </summary>
        public int currentDiceDataIndex;		// dice setup to use for this playthrough

        /// <summary>
        /// Three-entry arrays of random values used for the pre-roll; preRollArrayChoice picks one
        /// of the five arrays and preRollFrameIndex steps through it, so that index must stay below
        /// 3.
        /// </summary>
        [HideInInspector] public int[] randomChoiceA = new int[3];
        [HideInInspector] public int[] randomChoiceB = new int[3];
        [HideInInspector] public int[] randomChoiceC = new int[3];
        [HideInInspector] public int[] randomChoiceD = new int[3];
        [HideInInspector] public int[] randomChoiceE = new int[3];

        [HideInInspector] public bool rollingWithPhysics;       // is dice rolling with physics
        [HideInInspector] public int rollStage;             // the stage of the roll
        [HideInInspector] public Vector3 diceRbStartPos;        // the physical dice starting position

        // thrown dice forces
        [HideInInspector] public Vector3 initTorque;            // the starting torque force applied to the dice
        [HideInInspector] public Vector3 initForce;             // the starting upwards + horizontal force applied to the dice

        public float torqueMult;                // applied torque multiplier
        /// <summary>
        /// Torque is drawn between torqueMin and torqueMax and then scaled by torqueMult, so
        /// torqueMin must not be above torqueMax.
        /// </summary>
        public float torqueMin;                 // min torque value - random a value between min and max
        public float torqueMax;                 // max torque value - random a value between min and max

        /// <summary>
        /// Upward force is drawn between forceMin and forceMax, so forceMin must not be above
        /// forceMax.
        /// </summary>
        public float forceMin;                  // min upwards force
        public float forceMax;                  // max upwards force

        [HideInInspector] public bool diceThrown;               // has the physical dice been thrown this roll
        /// <summary>
        /// The dice counts as settled only once movement has stayed below this for minMoveCount
        /// physics ticks in a row; a larger value makes the roll read out sooner.
        /// </summary>
        public float minMoveAmount;             // dice movement minimum amount
        [HideInInspector] public float lastMoveMag;             // last recorded movement amount
        [HideInInspector] public Vector3 lastMovePos;           // last recorded movement position

        /// <summary>
        /// Counts physics ticks below minMoveAmount in a row; it is compared against minMoveCount.
        /// </summary>
        [HideInInspector] public int belowMinMoveCount;         // times the movement has been below the minimum amount

        [Tooltip("Movement has to below the min amount for this many physics ticks")]
        public int minMoveCount;                // times the movement has to be below the minimum amount

        /// <summary>
        /// Same settle test as movement, but on rotation; both must pass before the result is read.
        /// </summary>
        public float minAngleAmount;            // dice angle's last minimum amount
        [HideInInspector] public float lastAngle;               // last recorded angle
        [HideInInspector] public Quaternion lastRot;            // last recorded angle

        /// <summary>
        /// Counts physics ticks below minAngleAmount in a row; it is compared against
        /// minAngleCount.
        /// </summary>
        [HideInInspector] public int belowMinAngleCount;        // times the angle has been below the minimum amount

        [Tooltip("Movement has to below the min angle for this many physics ticks")]
        public int minAngleCount;               // times the angle has to be below the minimum amount

	/// <summary>
	/// Pre-roll state is filled in while a roll runs; values set in the editor are overwritten.
	/// </summary>
	public int preRollArrayChoice;          // the pre-roll random array chosen
	public int preRollFrameIndex;           // the current index of the array
	public bool preRollRunning;             // is the pre-roll in progress
	public int preRollResult;               // the result from the pre roll

        public Color colGood;
        public Color colNeutral;
        public Color colBad;
        public Color colJudah;
        public Color colGarreth;
        public Color colMaria;
        public Color colAilyyn;
        public Color colEdith;

        /// <summary>
        /// Limited by Range to 1 to 5 seconds in the inspector.
        /// </summary>
        [Range(1f,5f)]public float randomTextDisplayTime;           // amount of time to allow the random text to run for
        /// <summary>
        /// Limited by Range to 0.2 to 3 seconds in the inspector.
        /// </summary>
        [Range(0.2f, 3f)]public float completeTextDisplayTime;       // amount of time to display the roll results for once it's complete
    }
    #endregion dice

    #region Misc

    [System.Serializable]
    public class SoundFxInfo
    {
        public AudioClip stsSelectClip;
        public AudioClip diceGetResultClip;
    }

    #endregion

    #region Messaging
    [System.Serializable]
    public class ThreadData      // holds the msg data for a thread
    {
        public string message;         // the message
        /// <summary>
        /// Stored as an int, while threads are keyed by MsgSenderID.
        /// </summary>
        public int msgSenderID;      // ID for the sender of this message
    }

    [Serializable]
    public class ThreadsParent      // holds the list of threads found on the next date
    {
        /// <summary>
        /// Identifies the sender for this thread, matched with activeThreadID when a thread is
        /// opened.
        /// </summary>
        public MsgSenderID threadID;
        public List<ThreadData> threadData;      // the holder for the threads
        public Sprite msgSenderIcon;     // icon for the sender
        public Color msgColour;                    // the message bubble colour    
    }
    #endregion messaging

    #region sayDialog
    [System.Serializable]
    public class SayDialogInfo
    {
        public Image diceImage;		                        // the dice image object

        public Character protagChar;
        public Sprite protagDiceSprite;

        public Character judahChar;
        public Sprite judahDiceSprite;

        public Character edithChar;
        public Sprite edithDiceSprite;

        public Character garrethChar;
        public Sprite garrethDiceSprite;

        public Character ailyynChar;
        public Sprite ailyynDiceSprite;

        public Character mariaChar;
        public Sprite mariaDiceSprite;

        /// <summary>
        /// Used when the speaking character has no dice sprite of its own.
        /// </summary>
        public Sprite defaultDiceSprite;

        /// <summary>
        /// The tabletop, PC and phone each have their own say and menu dialog pair.
        /// </summary>
        [Header("Dialogs")]
        public SayDialog sayDialog;                       // the say dialog for the tabletop
        public MenuDialog menuDialog;                     // menu dialog for the tabletop
        public SayDialog sayDialogPC;                     // the say dialog for the PC
        public MenuDialog menuDialogPC;                   // menu dialog for the PC
        public SayDialog sayDialogPhone;                  // the Phone say dialog
        public MenuDialog menuDialogPhone;                // the Phone menu dialog
        public FontSwapper[] fontSwappers;			 // fonts for use with image blocks, name tags, etc

        [Header("Stage")]
        public Stage stage;                               // the stage used for showing characters
    }

    #endregion sayDialog

    #region idles

    [Serializable]
    public class CharacterIdlesPerInfo
    {
        public Character character;
        /// <summary>
        /// Position of this character in the idles array, used to find its entry again.
        /// </summary>
        [HideInInspector] public int characterID;          // index inside the array for this character

        /// <summary>
        /// Hidden, so the value 10 stays the same for every character and cannot be changed per
        /// character in the editor.
        /// </summary>
        [HideInInspector] public int interval = 10;        // how often is random head tilt done
        public int lastExpressionID;        // the last character expression that was activated
        [HideInInspector] public int lastPoseID;              // the last character pose that was activated
        [HideInInspector] public int timerVal;
        public bool onScreen;               // is the character on the screen?

        /// <summary>
        /// When set, the Tex and TexMask fields are used instead of the sprites; only the protag
        /// has them filled in.
        /// </summary>
        public bool texBased;               // is this element using textures rather than sprites?
        public bool playingIdle;            // is this element playing an idle right now?
        public CharacterIdles[] idles;      // array of per expression info - poses, sprites, etc.
    }

    [Serializable]
    public class CharacterIdles
    {
        /// <summary>
        /// Rest pose used between idles.
        /// </summary>
        public Sprite restSprite;           // sprite for the leftmost slot

        [Tooltip("Protag Only")]public Texture restTex;			// texture used to build texture-based poses
        [Tooltip("Protag Only")]public Texture restTexMask;		// texture mask for texture based poses
        /// <summary>
        /// Shared ID for the rest texture and its mask.
        /// </summary>
        public int restID;		        // rest texture and mask ID
        /// <summary>
        /// Hidden; only character 0 uses poses at the moment.
        /// </summary>
        [HideInInspector] public bool poseBased;       		    // is this a character with poses? Character 0 only at the moment

        /// <summary>
        /// Slots must line up with the idle timers, so adding or removing a sprite shifts every
        /// later slot.
        /// </summary>
        public Sprite[] idleSprites;        // array of sprites for this character - match up on slot with they idle timers array
        /// <summary>
        /// Must match idleTexMasks one to one by index, since each texture is paired with the mask
        /// in the same slot.
        /// </summary>
        [Tooltip("Protag Only")] public Texture[] idleTexs;         // array of textures for this character/mask combo if using that method (protag only)
        [Tooltip("Protag Only")] public Texture[] idleTexMasks;     // array of texture masks for this character/mask combo if using that method (protag only)
    }
    #endregion

    #region actionscreen
    [Serializable]
    public class ActionScreenInfo
    {
        public GameObject effectParent;                 // parent of the fader image and character portrait elements
        public Image portraitBackImage;                 // background image for the character portrait
        public RawImage poseRawImage;					// rawimage for the character portrait pose
        public RawImage expresssionRawImage;            // rawimage for the character portrait expression
        public Image textBackImage;                     // background image for the text element
        public TextMeshProUGUI textTmPro;               // text element

        /// <summary>
        /// Each element has its own move time and flags; a part whose flag is off keeps its current
        /// value.
        /// </summary>
        public ActionScreenElement[] moveElements;      // containers for elements that use actionscreen controller movement
    }

    [Serializable]
    public class ActionScreenElement
    {
        public RectTransform elementRect;
        public bool moveEnabled;        // should this element be moved?
        /// <summary>
        /// Only read when moveEnabled is set.
        /// </summary>
        public Vector3 startPos;        // this element's start position
        public Vector3 endPos;          // this element's end position
        public bool scaleEnabled;       // should scaling be done?
        /// <summary>
        /// Only read when scaleEnabled is set.
        /// </summary>
        public Vector3 startScale;      // this element's start scale
        public Vector3 endScale;        // this element's end scale
        public float moveTime;          // time to take to move element
    }
    #endregion abilityscreen

    #region LevelUpCards
    [Serializable]
    public class AbiltyCardElement
    {
        public TextMeshProUGUI title;
        public TextMeshProUGUI description;
    }
    #endregion LevelUpCards

    #region saveload_portraitloading
    [Serializable]
    public class PortraitDimLoadingElement
    {
        /// <summary>
        /// Portrait data waiting to be loaded into the save slot at slotIndex.
        /// </summary>
        public string data;
        public int slotIndex;
    }
    #endregion

    #region interface
    [Serializable]
    public class ClickSoundInfo
    {
        public AudioSource clickAudioSource;
        public AudioClip[] clickClips;
        /// <summary>
        /// Click pitch is chosen between pitchMin and pitchMax, so pitchMin must not be above
        /// pitchMax.
        /// </summary>
        public float pitchMin;
        public float pitchMax;
    }

    [System.Serializable]
    public class PcBackgroundInfo
    {
        public UIGradient menuGradient;
        /// <summary>
        /// Hidden, so the gradient always starts from colour 2; gradientColours needs at least
        /// three entries or the start index is out of range.
        /// </summary>
        [HideInInspector] public int topColourIndex = 2;    // the colour to transition from
        [HideInInspector] public int bottomColourIndex; 
        /// <summary>
        /// Seconds taken to fade from one gradient colour to the next.
        /// </summary>
        public float transitionTime = 5f;
        public Color[] gradientColours;
    }
    #endregion interface

    #region character extension

    [System.Serializable]
    public class ExtendedCharacterInfo
    {
        /// <summary>
        /// One entry per pose, each holding that pose's expressions; curPoseID indexes this array.
        /// </summary>
        public ExCharElements[] poseElements;           // expression array per pose
        public int curPoseID;                      // the last chosen pose ID
        public ExBodyType bodyChoice;           // currently selected body type
        public ExClothType clothingChoice;      // currently selected clothing
	public int hairChoice;                  // currently selected hair
	/// <summary>
	/// hairChoice picks an option that matches its hairType.
	/// </summary>
	public ExOptionElements[] hairOptions;  // all of the hair options
    }

    [System.Serializable]
    public class ExCharElements
    {
        /// <summary>
        /// Marker sprite that stands for a texture-based element, with texID naming which texture
        /// it is.
        /// </summary>
        public Sprite texMarker;                        // this element is texture based - so this this the marker sprite for this element
        public int texID;				// sprite marker ID
        public ExOptionElements[] customiseOptions;     // this elements character customisation options
    }

    [System.Serializable]
    public class ExOptionElements
    {
        public Sprite sprite;
        public Texture2D texture;
        public Texture2D mask;
        /// <summary>
        /// An option is matched to the current choice by body type, clothing type and hair type.
        /// </summary>
        public ExBodyType bodyType;
        public ExClothType clothingType;
	public int hairType;
    }


    [System.Serializable]
    public class ExTtCharElement
    {
        /// <summary>
        /// Marks which texture block this element covers; spriteID pairs it with the texture.
        /// </summary>
        public Sprite spriteMarker;         // sprite used for marking the texture block
        public int spriteID; 		    // sprite ID
        public Texture2D texture;           // texture
    }

    #endregion
}
