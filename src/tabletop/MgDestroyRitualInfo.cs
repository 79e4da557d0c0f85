/*
 * Holds the settings and live state of a timed alignment minigame. An aligner moves across columns
 * and targets move vertically between Y limits. Targets carry their own speed, timing, control
 * count and stage. The Tooltip texts describe the intended per-score increments. The classes hold
 * data only.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace tabletop {
	[System.Serializable]
	public class MgDestroyRitualInfo {
		[HideInInspector]
		public bool playing;
		public GameObject parent;
		public Image alignerImage;
		[HideInInspector]
		public RectTransform alignerRect;
		public int alignerColumnIndex;
		public float alignerMoveSpeed = 3f;
		[HideInInspector]
		public float heightRange;
		
		[Header("Targets")]
		public MgRitualTargetElement[] targets;
		public float limitMinY;
		public float limitMaxY;
		/// <summary>
		/// An unset Color serializes as all channels zero, which is transparent black, so both
		/// colours need Inspector values to be visible.
		/// </summary>
		public Color controlledColour;
		public Color looseColour;
		/// <summary>
		/// There are four sprite arrays, one per stage name. Nothing here checks that the arrays
		/// have equal lengths.
		/// </summary>
		public Sprite[] stageOneSprites;
		public Sprite[] stageTwoSprites;
		public Sprite[] stageThreeSprites;
		public Sprite[] stageFourSprites;
	
		[Header("Speed")]
		public float minSpeed = 1.5f;
		public float maxSpeed = 3f;
		[Tooltip("Minimum amount of time a target could stay at a given speed before having it randomised again")]
		public float minTime = 1f;
		[Tooltip("Max equiv. of above")]
		public float maxTime = 2f;
		[Tooltip("Overall length of the minigame playtime")]
		public float timerLength = 30f;
	
		[Tooltip("Everytime you score a target things get faster by this much")]
		public float alignerMoveSpeedIncrement = 10f;
		[Tooltip("Everytime you score a target things get faster by this much")]
		public float targetMaxSpeedIncrement = 0.1f;
		[Tooltip("Everytime you score a target set leading target back by this much")]
		public float targetSetBack = 200f;
		
		[Header("Audio")]
		public AudioClip[] scoreAudioClips;
		[HideInInspector]
		public AudioSource scoreAudioSource;
		[HideInInspector]
		public float timerVal;
		/// <summary>
		/// At the defaults, ten steps of pitchDecrease from startPitch would give 0.8.
		/// </summary>
		public float startPitch = 1f;
		public float pitchDecrease = 0.02f;

		[Header("Scoring & Display")]
		public TextMeshProUGUI timerText;
		public TextMeshProUGUI introText;
		public TextMeshProUGUI outroText;
		/// <summary>
		/// These counters have no initializer and start at 0.
		/// </summary>
		public int scoredTargetsCount;
		public int lostTargetsCount;
	
		[Header("Tutorial")]
		public TextMeshProUGUI tutTextKbm;
		public TextMeshProUGUI tutTextXbox;
		public TextMeshProUGUI goText;
		public float tutFadeTime;
		public float tutDisplayTime;
	}
    
	/// <summary>
	/// Per-target record. The int fields start at 0, and the hidden rectTrans is still serialized.
	/// </summary>
	[System.Serializable]
	public class MgRitualTargetElement {
		public Image image;
		[HideInInspector]
		public RectTransform rectTrans;
		public bool active;
		public float speed;
		public float timeSinceLastAdjusted;
		public int controlledAmount;
		public int stage;
	}
}
