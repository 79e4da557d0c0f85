/*
 * Drives the story scene's presentation from narrative-flowchart variables. Each Load or Refresh
 * call reads one variable ("DialogView", "Music", "Ambience", "Background" or "Speaker") or the
 * portrait data, then switches the matching dialogs, audio sources, sprites or colours. Beyond
 * Awake, which publishes the object as instance, nothing runs by itself, so a variable must be on
 * the flowchart before the call that reads it. Messaging state lives in pcMobileDisplay and
 * level-up state in levelUp. Minigames and route unlocking go through PersistDataStore.instance,
 * which carries the chosen minigame across the scene load and hands back its result and route
 * flags as flowchart variables.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Fungus;

namespace tabletop
{
    /// <summary>
    /// The story scene's manager: dialogs, messaging displays, music, background and portraits are
    /// set from the narrative flowchart's variables.
    /// </summary>
    public class GameManager_Script : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake with no check, so when two of these wake, the later one becomes the
        /// instance.
        /// </summary>
        public static GameManager_Script instance;

        public Flowchart narrativeFlowchart;

        [Header("Dialogs & Messaging")]
        public SayDialogInfo sayDialogs;
        public PcMobileDisplayInfo pcMobileDisplay;

        [Header("Level Up")]
        public CharacterLevelInfo levelUp;

        [Header("Audio")]
        public AudioSource musicSource;
        public AudioClip[] musicClips;              // named by the "Music" variable
        public AudioSource ambienceSource;
        public AudioClip[] ambienceClips;           // named by the "Ambience" variable

        [Header("Views")]
        public Image backgroundImage;
        public Sprite[] backgroundSprites;          // named by the "Background" variable
        public CharacterIdlesPerInfo[] characterIdles;
        public Image[] portraitImages;              // one per characterIdles entry

        void Awake()
        {
            instance = this;
        }

        public void StartLoggingThread(MsgSenderID _threadID)
        {
            pcMobileDisplay.threadLoggingActive = true;
            pcMobileDisplay.activeThreadID = _threadID;
        }

        public void StopLoggingThread()
        {
            // Only the flag is cleared. activeThreadID keeps the last thread until
            // StartLoggingThread replaces it.
            pcMobileDisplay.threadLoggingActive = false;
        }

        public void ToggleMessagingDisplays(bool _pcActive, bool _mobileActive)
        {
            pcMobileDisplay.pcCanvasParent.SetActive(_pcActive);
            pcMobileDisplay.mobileCanvasParent.SetActive(_mobileActive);
        }

        public void ShowPcChoiceDisplay(bool _show)
        {
            sayDialogs.menuDialogPC.gameObject.SetActive(_show);
        }

        public void LoadDialogs()
        {
            // "DialogView" is Tabletop, PC or Phone; only that say and menu dialog pair stays active.
            string view = narrativeFlowchart.GetStringVariable("DialogView");
            // Any other value, an empty one included, leaves all six dialogs hidden.
            sayDialogs.sayDialog.gameObject.SetActive(view == "Tabletop");
            sayDialogs.menuDialog.gameObject.SetActive(view == "Tabletop");
            sayDialogs.sayDialogPC.gameObject.SetActive(view == "PC");
            sayDialogs.menuDialogPC.gameObject.SetActive(view == "PC");
            sayDialogs.sayDialogPhone.gameObject.SetActive(view == "Phone");
            sayDialogs.menuDialogPhone.gameObject.SetActive(view == "Phone");
        }

        public void LoadMusicAmbience()
        {
            PlayNamedClip(musicSource, musicClips, narrativeFlowchart.GetStringVariable("Music"));
            PlayNamedClip(ambienceSource, ambienceClips, narrativeFlowchart.GetStringVariable("Ambience"));
        }

        void PlayNamedClip(AudioSource _source, AudioClip[] _clips, string _clipName)
        {
            // An empty name stops the source; a name with no clip leaves it as it is.
            if (string.IsNullOrEmpty(_clipName))
            {
                _source.Stop();
                return;
            }
            for (int i = 0; i < _clips.Length; i++)
            {
                // The earliest clip with that name wins. AudioSource.Play restarts the source from
                // the beginning even when it is already playing that clip.
                if (_clips[i].name == _clipName)
                {
                    _source.clip = _clips[i];
                    _source.Play();
                    return;
                }
            }
        }

        public void LoadBackgroundView()
        {
            string backgroundName = narrativeFlowchart.GetStringVariable("Background");
            for (int i = 0; i < backgroundSprites.Length; i++)
            {
                // The first sprite with a matching name wins. With no match the current sprite
                // stays.
                if (backgroundSprites[i].name == backgroundName)
                {
                    backgroundImage.sprite = backgroundSprites[i];
                    return;
                }
            }
        }

        public void LoadPortraits()
        {
            for (int i = 0; i < characterIdles.Length; i++)
            {
                // portraitImages is indexed in step with characterIdles, so it must be at least as
                // long. A portrait that is hidden keeps whatever sprite it had.
                portraitImages[i].gameObject.SetActive(characterIdles[i].onScreen);
                if (characterIdles[i].onScreen)
                {
                    // lastExpressionID picks an entry in that character's idles, and the rest
                    // sprite of that expression is shown.
                    portraitImages[i].sprite = characterIdles[i].idles[characterIdles[i].lastExpressionID].restSprite;
                }
            }
        }

        public void RefreshPortraitStringVarDimming()
        {
            // The speaker's portrait stays white; the other shown portraits are dimmed.
            string speaker = narrativeFlowchart.GetStringVariable("Speaker");
            for (int i = 0; i < characterIdles.Length; i++)
            {
                if (characterIdles[i].onScreen)
                {
                    // The speaker is matched against the Character's object name. Portraits that
                    // are off screen keep their colour.
                    portraitImages[i].color = characterIdles[i].character.name == speaker ? Color.white : Color.grey;
                }
            }
        }

        public void LoadMinigame(MinigameManager_Script.Minigame _minigame)
        {
            // The choice goes into the store before the load because the store survives the scene
            // change. The scene name is the enum name, so Minigame.SoccerWave loads the scene
            // "SoccerWave".
            PersistDataStore.instance.minigameToLoad = _minigame;
            SceneManager.LoadScene(_minigame.ToString());
        }

        public void ShowLevelUpScreen(int _level)
        {
            levelUp.level = _level;
            // Each opening starts from pointsStart with every temporary stat at zero, so points
            // spent in an earlier opening are not carried over.
            levelUp.pointsAvailable = levelUp.pointsStart;
            levelUp.tempHealth = 0;
            levelUp.tempSpeed = 0;
            levelUp.tempDefence = 0;
            levelUp.tempPower = 0;
            levelUp.titleParent.SetActive(false);
            levelUp.levelCanvas.gameObject.SetActive(true);
            levelUp.abilityPointsText.text = levelUp.pointsAvailable.ToString();
        }

        public void GetGarrethUnlockState()
        {
            bool[] routes = PersistDataStore.instance.routesComplete;
            // The enum values give indices 0, 2, 3 and 4. Index 1, Garreth's own route, is left
            // out of the test.
            bool unlocked = routes[(int)PersistDataStore.MainCharacter.Judah] && routes[(int)PersistDataStore.MainCharacter.Maria]
                && routes[(int)PersistDataStore.MainCharacter.Ailyyn] && routes[(int)PersistDataStore.MainCharacter.Edith];
            narrativeFlowchart.SetBooleanVariable("GarrethUnlocked", unlocked);
        }

        public void GetMinigameResult()
        {
            narrativeFlowchart.SetIntegerVariable("MinigameResult", PersistDataStore.instance.minigameResult);
        }
    }
}
