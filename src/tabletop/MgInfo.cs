/*
 * Serializable data holders with no behaviour of their own: one groups the widgets of a save-file
 * slot, and three others each bundle the scene references, tuning values and live state of one
 * minigame (tin cans, sundae bar, juice bar), plus a per-topping description for the sundae bar.
 * Because every class is marked [Serializable] and its fields are public, Unity can store these
 * objects inline on whatever component declares a field of their type, and show their settings in
 * the Inspector.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace tabletop
{
    /// <summary>
    /// Bundles the three UI pieces of one save slot so they can be set up together as a single
    /// Inspector entry.
    /// </summary>
    [Serializable]
    public class SaveFileElement
    {
        public Button button;
        public TextMeshProUGUI tmPro;
        public Image highlightImage;
    }

    /// <summary>
    /// Fields marked HideInInspector are still public and serialized; they are only hidden from the
    /// Inspector, so they suit values meant to be changed while the game runs rather than set up by
    /// hand.
    /// </summary>
    [Serializable]
    public class MgTinCanInfo
    {
        public GameObject parent;
        public Rigidbody ballRigidbody;
        [HideInInspector] public Vector3 ballStartPos;
        /// <summary>
        /// Counters here start at 0, while round below starts at 1.
        /// </summary>
        [HideInInspector] public int progressStep = 0;
        [HideInInspector] public float angleHor;
        [HideInInspector] public float angleVert;
        [HideInInspector] public float power;

        public Transform[] canTransforms;
        /// <summary>
        /// Neither these arrays nor canTransforms is sized anywhere in this class, so nothing here
        /// keeps their lengths in step.
        /// </summary>
        [HideInInspector] public bool[] cansScored;
        [HideInInspector] public Vector3[] canStartPos;

        [Tooltip("The minimum velocity of a can impact needed for it to play a sound")]
        public float impactMagSoundThreshold = 2f;

        /// <summary>
        /// round begins at 1 and score has no initializer, so score starts at 0.
        /// </summary>
        [HideInInspector] public int round = 1;
        public int score;
        [HideInInspector] public int scoreLast = 0;
        [HideInInspector] public bool ballThrown = false;

        [Header("Score Thresholds")]
        public int okayScoreThreshold = default;
        public int goodScoreThreshold = default;

        [Header("Tutorial")]
        public TextMeshProUGUI tutTextKbm = default;
        public TextMeshProUGUI tutTextXbox = default;
        public TextMeshProUGUI goText = default;
        public float tutFadeTime;
        public float tutDisplayTime;

        public TextMeshProUGUI scoreText = default;
        public TextMeshProUGUI roundText = default;

        public AudioClip[] canHitAudioClips = default;

        public Button resetButton = default;
        public Button nextRoundButton = default;
    }

    /// <summary>
    /// Holds the sundae bar's scene references, movement limits, spawn timing, scoring, effects and
    /// tutorial text together in one serialized block.
    /// </summary>
    [Serializable]
    public class MgSundaeBarInfo
    {
        public GameObject parent;
        public RectTransform bowl;
        [HideInInspector] public Rigidbody2D bowlRb = default;

        public Image toppingSource;
        public Image[] sourceImages;

        /// <summary>
        /// Starts as an empty list rather than null, so entries can be added without creating it
        /// first.
        /// </summary>
        public List<RectTransform> spawnedToppings = new List<RectTransform>();

        public float bowlMoveSpeed;
        public float bowlLimitX;
        public float toppingMinY;

        public MgToppingElement[] toppings;

        public float minSpawnInterval;
        public float maxSpawnInterval;
        public int toppingTouchSleepThreshold;
        /// <summary>
        /// Both spawn fields start at 0 and are hidden from the Inspector, unlike the minimum and
        /// maximum spawn intervals above them.
        /// </summary>
        [HideInInspector] public float spawnCounter = 0;
        [HideInInspector] public float currentSpawnInterval = 0;

        public TextMeshProUGUI scoreText;
        public TextMeshProUGUI timeText;
        public int score;
        public int missedScorePenalty;
        public float timeLimit;
        public TextMeshProUGUI gameOverText;

        [Header("Score Thresholds")]
        public int okayScoreThreshold;
        public int goodScoreThreshold;

        [Header("Sound & FX")]
        public RectTransform psA;
        public RectTransform psB;
        public RectTransform psC;

        public AudioClip[] scoreAudioClips;
        public AudioSource scoreAudioSource;

        [Header("Tutorial")]
        public TextMeshProUGUI tutTextKbm;
        public TextMeshProUGUI tutTextXbox;
        public TextMeshProUGUI goText;
        public float tutFadeTime;
        public float tutDisplayTime;
    }

    /// <summary>
    /// Describes one topping type: its sprite, its collider shape and size, and its mass.
    /// </summary>
    [Serializable]
    public class MgToppingElement
    {
        public Sprite sprite;
        [Tooltip("Also radius for circle colliders")]
        public int collSizeX = 50;
        /// <summary>
        /// Offsets and collSizeY start at 0 and mass also defaults to 0, so each entry needs these
        /// set to be non-zero.
        /// </summary>
        public int collSizeY = 0;
        public int collOffsetX = 0;
        public int collOffsetY = 0;
        [Tooltip("If unchecked then use a circle collider")]
        public bool boxCollider = false;
        public int mass = 0;
    }

    [Serializable]
    public class MgJuiceBarInfo
    {
        public GameObject parent;
        public Image fillingGlassImage = default;
        public Image choppingOrangeImage = default;
        public Image progressJuicingImage = default;
        public Image progressChoppingImage = default;
        public Sprite defCursorSprite = default;
        public Sprite orangeSprite = default;
        public Sprite orangeHalfSprite = default;
        public Sprite emptyGlassSprite = default;
        public Sprite halfGlassSprite = default;
        public Sprite fullGlassSprite = default;
        public Sprite knifeSprite = default;
        public GameObject knifeGO = default;
        public GameObject orangeHalfA = default;
        public GameObject orangeHalfB = default;

        /// <summary>
        /// None is the first member and so has the value 0, which is exactly what `default` gives
        /// on heldObject and glassFillingSpot below; both start as None.
        /// </summary>
        public enum HeldObject
        {
            None,
            Knife,
            EmptyGlass,
            HalfGlass,
            FullGlass,
            Orange,
            HalfOrange
        }

        public HeldObject heldObject = default;
        public bool playing = false;
        /// <summary>
        /// Typed as HeldObject, so it uses the same set of values as heldObject.
        /// </summary>
        [HideInInspector] public HeldObject glassFillingSpot = default;
        [HideInInspector] public bool orangeReadyForChop = false;
        [HideInInspector] public bool chopRunning = false;
        [HideInInspector] public bool juiceRunning = false;
        public int score = 0;

        /// <summary>
        /// Both durations default to 1 and timeGiven to 60; timeRemaining is a separate hidden
        /// field that starts at 0, not at timeGiven.
        /// </summary>
        public float timeToChop = 1f;
        public float timeToJuice = 1f;
        public float timeGiven = 60f;
        [HideInInspector] public float timeRemaining = 0f;

        /// <summary>
        /// The full-glass value defaults to twice the half-glass value, 100 against 50.
        /// </summary>
        public int scoreHalfGlass = 50;
        public int scoreFullGlass = 100;

        public TextMeshProUGUI scoreText = default;
        public TextMeshProUGUI timeText = default;
        public TextMeshProUGUI gameOverText = default;

        [Header("Score Thresholds")]
        public int okayScoreThreshold = default;
        public int goodScoreThreshold = default;

        [Header("Sound & FX")]
        public AudioClip[] scoreAudioClips = default;
        public AudioSource scoreAudioSource = default;

        [Header("Tutorial")]
        public TextMeshProUGUI tutTextKbm = default;
        public TextMeshProUGUI tutTextXbox = default;
        public TextMeshProUGUI goText = default;
        public float tutFadeTime;
        public float tutDisplayTime;

        [Header("Controller")]
        public Image cursorImage = default;
        public Button offscreenSelectable = default;
        /// <summary>
        /// Hidden from the Inspector, so it is not meant to be assigned there.
        /// </summary>
        [HideInInspector] public GraphicRaycaster graphicRaycaster = default;

        public float controllerMoveSpeed = 10f;
        public float conScoreMult = 2f;
    }
}
