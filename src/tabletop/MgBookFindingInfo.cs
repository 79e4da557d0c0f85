/*
 * Holds the Inspector settings and live state of a timed book-shelf minigame. It covers three
 * shelves, each with its own mask, speed, score value and hidden index counters, plus target and
 * title lists. Two small serializable classes describe a pooled book and a title entry. The
 * classes only store data; other code reads and updates them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Coffee.UIExtensions;
using TMPro;
using UnityEngine.Serialization;
using UnityEngine.SceneManagement;

namespace tabletop {
    [System.Serializable]
    public class MgBookFindingInfo {
        public GameObject parent;
        public Image cursorImage;
        [Header("Controller")]
        public float cursorMoveSpeedController = 2f;
       
        [Header("Source")]
        public Image bookAImage;
        public Image bookBImage;
        public Image bookCImage;
        public Image bookDImage;
        public Sprite[] bookSpritesA;
        public Sprite[] bookSpritesB;
        public Sprite[] bookSpritesC;
        public Sprite[] bookSpritesD;
        /// <summary>
        /// Each entry pairs a title string with an inUse flag. Nothing here stops two entries from
        /// holding the same title.
        /// </summary>
        public MgTitleElement[] bookTitles;
        public float shelfWidth;
        public RectTransform shelfOneMask;
        public RectTransform shelfTwoMask;
        public RectTransform shelfThreeMask;
        [HideInInspector]
        public List<MgBookElement> booksShelfOne;
        public int shelfPoolSize;
        public float limitX;
        public float limitY;

        [Header("Movement")]
        public float moveSpeedOne;
        public float moveSpeedTwo;
        public float moveSpeedThree;
        public int minSpacing;
        public int maxSpacing;
        [HideInInspector]
        public int latestBookIndexOne = 99;
        [HideInInspector]
        public int latestBookIndexTwo = 99;
        [HideInInspector]
        public int latestBookIndexThree = 99;
        [HideInInspector]
        public int titleBookIndexOne;
        [HideInInspector]
        public int titleBookIndexTwo;
        [HideInInspector]
        public int titleBookIndexThree;
        
        [Header("Target Book")]
        public int targetBookIndex;
        [HideInInspector]
        public List<int> targetsShortList;
        public Image targetBookImage;
        public TextMeshProUGUI targetBookTitle;
        [HideInInspector]
        public List<int> titleShortList;

        /// <summary>
        /// These fields follow the Target Book header with no new header, so the Inspector groups
        /// them there.
        /// </summary>
        public bool playing;
        public int score;
        /// <summary>
        /// Every shelf defaults to the same 50 points, so shelves differ in score only after
        /// Inspector edits.
        /// </summary>
        public int scoreShelfOne = 50;
        public int scoreShelfTwo = 50;
        public int scoreShelfThree = 50;
        public float timeGiven = 60f;
        [HideInInspector]
        public float timeRemaining;
        public TextMeshProUGUI scoreText;
        public TextMeshProUGUI timeText;
        public TextMeshProUGUI gameOverText;

        [Header("Tutorial")]
        public TextMeshProUGUI tutKbm;
        public TextMeshProUGUI tutXbox;
        public float tutDisplayTime = 5f;
        public TextMeshProUGUI tmProIntroText;
        
        [Header("Score Thresholds")]
        public int okayScoreThreshold;
        public int goodScoreThreshold;
    }
    
    [System.Serializable]
    public class MgBookElement {
        public Image image;
        public TextMeshProUGUI tmPro;
        public int titleIndex;
        /// <summary>
        /// UIShadow is the shadow component from the Coffee UIExtensions library, stored per book
        /// beside its image and text.
        /// </summary>
        public UIShadow shadow;
    }

    [System.Serializable]
    public class MgTitleElement {
        public string title;
        public bool inUse;
    }
}
