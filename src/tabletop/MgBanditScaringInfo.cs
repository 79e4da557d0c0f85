/*
 * Holds the settings and live state of a timed target minigame. One serializable class covers the
 * whole game and a second covers each pooled target, so Unity stores both and shows them in the
 * Inspector. Neither class contains logic.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace tabletop {
    [System.Serializable]
    public class MgBanditScaringInfo {
        [HideInInspector]
        public bool playing;
        public GameObject parent;
	    
        /// <summary>
        /// A Header labels only the field right after it, but the Inspector lists every later field
        /// under that label until the next Header.
        /// </summary>
        [Header("Starting Positions")]
        public float startPosX_A = 260f;
        /// <summary>
        /// No initializer, so this starts at 0 while the A and C positions start at 260.
        /// </summary>
        public float startPosX_B;
        public float startPosX_C = 260f;

        /// <summary>
        /// With the defaults the Y values descend: targetY is 880 below startY and endY is a
        /// further 100 below targetY.
        /// </summary>
        public float startY = -50f;
        public float targetY = -930f;
        public float endY = -1030f;

        [Header("Spawning")]
        [Range(0.1f,2f)]
        public float minSpawnInterval;
        [Range(0.1f,5f)]
        public float maxSpawnInterval;
        [Range(1.1f,3f)]
        public float startSpawnIntervalMult;
        [HideInInspector]
        public float timeSinceLastSpawn;
        [HideInInspector]
        public List<MgBanditTargetElement> targetsPool;
        public int targetPoolSize;

        [Header("Speed")]
        public float startSpeed = 1.5f;
        /// <summary>
        /// With the defaults, endSpeed is twice startSpeed.
        /// </summary>
        public float endSpeed = 3f;
        public float timerLength = 30f;

        [Header("Sources")]
        public Image targetSource;
        public Sprite[] targetSpriteA;
        public Sprite[] targetSpriteB;
        public Sprite[] targetSpriteC;
        public GameObject psA;
        public GameObject psB;
        public GameObject psC;
        public AudioClip[] scoreAudioClips;
        public AudioSource scoreAudioSource;

        [Header("Scoring & Display")]
        public TextMeshProUGUI scoreText;
        public TextMeshProUGUI timerText;
        public TextMeshProUGUI introText;
        public Image introFade;
        public Image introBam;
        public Image introBandits;
        public TextMeshProUGUI outroText;
        public float timerVal;
        public int scoreVal;

        [Header("Tutorial")]
        public TextMeshProUGUI tutTextKbm;
        public TextMeshProUGUI tutTextXbox;
        public float tutFadeTime;
        public float tutDisplayTime;

        /// <summary>
        /// No Header precedes these three, so the Inspector shows them under Tutorial. At the
        /// defaults, okayScoreThreshold is ten times targetHitScoreVal and goodScoreThreshold is
        /// twenty times.
        /// </summary>
        public int targetHitScoreVal = 10;
        public int goodScoreThreshold = 200;
        public int okayScoreThreshold = 100;
    }
    
    [System.Serializable]
    public class MgBanditTargetElement {
        public Image image;
        public RectTransform rectTrans;
        public bool active;
        public int targetType;
    }
}
