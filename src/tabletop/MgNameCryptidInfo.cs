/*
 * Holds the settings and live state of a timed naming minigame. It has three button groups, three
 * name-part arrays and three dropdown choices, labelled A, B and C. Each name part lists
 * per-cryptid score multipliers that scale fullScore. Silhouette entries map a cryptid to a
 * sprite, and extra fields cover controller cursor input. The classes store data only.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Cursor = UnityEngine.Cursor;

namespace tabletop {
	[System.Serializable]
	public class MgNameCryptidInfo {
		[HideInInspector]
		public bool playing;
		public GameObject parent;
	    
		[Header("Dropdowns")]
		public Button[] buttonsA;
		public Button[] buttonsB;
		public Button[] buttonsC;
		[Tooltip("Amount of points for a completely right answer, scores all use a proportion of this")]
		public int fullScore = 100;
		[HideInInspector]
		public int dropChoiceA;
		[HideInInspector]
		public int dropChoiceB;
		[HideInInspector]
		public int dropChoiceC;
		public TextMeshProUGUI scoreTextA;
		public TextMeshProUGUI scoreTextB;
		public TextMeshProUGUI scoreTextC;

		[Header("Name Values")]
		public MgCryptidNameElement[] namesPartA;
		public MgCryptidNameElement[] namesPartB;
		public MgCryptidNameElement[] namesPartC;
		public TextMeshProUGUI cryptidNameText;
	    
		[Header("Silhouettes")]
		public MgCryptidPicElement[] silhouettes;
		[HideInInspector]
		public Cryptid currentCryptid;
		public Image cryptidImage;
		/// <summary>
		/// Two image slots sit beside a flag, imageBravoInUse, which is stored here without any
		/// logic that ties them together.
		/// </summary>
		public Image cryptidImageB;
		public bool imageBravoInUse;
		[HideInInspector]
		public int currentCryptidIndex;
	    
		[Header("Audio")]
		public AudioClip[] scoreAudioClips;
		public AudioClip noScoreAudioClip;
		[HideInInspector]
		public AudioSource scoreAudioSource;
		public ClickSoundInfo clickAudio;

		[Header("Scoring & Display")]
		public TextMeshProUGUI timerText;
		public TextMeshProUGUI scoreText;
		public TextMeshProUGUI introText;
		public TextMeshProUGUI outroText;
		[HideInInspector]
		public int totalScore;
		[HideInInspector]
		public float timerVal;
		/// <summary>
		/// Neither threshold has an initializer, so both are 0 until set in the Inspector.
		/// </summary>
		public int goodScoreThreshold;
		public int okayScoreThreshold;
	    
		[Header("Tutorial")]
		public TextMeshProUGUI tutTextKbm;
		public TextMeshProUGUI tutTextXbox;
		public TextMeshProUGUI goText;
		public float tutFadeTime;
		public float tutDisplayTime;
		
		/// <summary>
		/// No Header precedes these two, so the Inspector lists them under Tutorial.
		/// </summary>
		[Tooltip("Overall length of the minigame playtime")]
		public float timerLength = 30f;
		public float controllerMoveSpeed = 10f;

		[Header("Controller")]
		public Image cursorImage;
		public Button offscreenSelectable;
		[HideInInspector]
		public GraphicRaycaster graphicRaycaster;
		/// <summary>
		/// conScoreMult defaults to 2.
		/// </summary>
		public float conScoreMult = 2f;
	}

	[System.Serializable]
	public class MgCryptidNameElement {
		public string Name;
		[Tooltip("Just set these up for things that the score is greater than zero")]
		public MgCryptidScoreElement[] scores;
	}

	[System.Serializable]
	public class MgCryptidScoreElement {
		public Cryptid cryptid;
		[Range(0f,1f)]
		public float scoreMultiplier;
	}

	[System.Serializable]
	public class MgCryptidPicElement {
		public Cryptid cryptid;
		public Sprite sprite;
	}
}
