using System;
using Fungus;
using tabletop;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Mode = Fungus.tabletop_utilities.ControlMode;

namespace Tests
{
    public class StoryTests : SceneTest
    {
        static T Named<T>(string _name) where T : UnityEngine.Object, new()
        {
            return new T { name = _name };
        }

        static PersistDataStore MakeStore()
        {
            var gameObject = Inactive("Store");
            var store = gameObject.AddComponent<PersistDataStore>();
            store.stsSelector.stsSelectorCanvas = Make<Canvas>("Sts");
            store.stsSelector.stsSelectorCanvas.gameObject.SetActive(false);
            store.stsSelector.tmpValueText = Make<TextMeshProUGUI>();
            store.stsSelector.tmpButtonText = Make<TextMeshProUGUI>();
            store.consequence.reactionCanvas = Make<Canvas>("Reaction");
            store.consequence.reactionCanvas.gameObject.SetActive(false);
            store.consequence.reactionPS = Make<ParticleSystem>();
            store.consequence.regularSpawnCount = 6;
            store.consequence.particleMat = new Material();
            store.consequence.smileFace = new Texture2D(1, 1);
            store.consequence.frownFace = new Texture2D(1, 1);
            gameObject.SetActive(true);
            return store;
        }

        static GameManager_Script MakeGameManager()
        {
            var gameObject = Inactive("GameManager");
            var manager = gameObject.AddComponent<GameManager_Script>();
            manager.narrativeFlowchart = Make<Flowchart>("Narrative");
            manager.pcMobileDisplay.pcCanvasParent = new GameObject("PC");
            manager.pcMobileDisplay.mobileCanvasParent = new GameObject("Mobile");
            var dialogs = manager.sayDialogs;
            dialogs.sayDialog = Make<SayDialog>();
            dialogs.menuDialog = Make<MenuDialog>();
            dialogs.sayDialogPC = Make<SayDialog>();
            dialogs.menuDialogPC = Make<MenuDialog>();
            dialogs.sayDialogPhone = Make<SayDialog>();
            dialogs.menuDialogPhone = Make<MenuDialog>();
            manager.musicSource = Make<AudioSource>();
            manager.musicClips = new[] { Named<AudioClip>("Theme") };
            manager.ambienceSource = Make<AudioSource>();
            manager.ambienceClips = new[] { Named<AudioClip>("Rain") };
            manager.backgroundImage = Make<Image>();
            manager.backgroundSprites = new[] { Named<Sprite>("Hall"), Named<Sprite>("Cafe") };
            manager.characterIdles = new[]
            {
                new CharacterIdlesPerInfo { character = Make<Character>("Judah"), onScreen = true, lastExpressionID = 1,
                    idles = new[] { new CharacterIdles { restSprite = new Sprite() }, new CharacterIdles { restSprite = Named<Sprite>("JudahSmile") } } },
                new CharacterIdlesPerInfo { character = Make<Character>("Maria"), onScreen = true, idles = new[] { new CharacterIdles() } },
                new CharacterIdlesPerInfo { character = Make<Character>("Edith"), idles = new[] { new CharacterIdles() } },
            };
            manager.portraitImages = new[] { Make<Image>(), Make<Image>(), Make<Image>() };
            manager.levelUp.titleParent = new GameObject("Title");
            manager.levelUp.levelCanvas = Make<Canvas>("LevelUp");
            manager.levelUp.levelCanvas.gameObject.SetActive(false);
            manager.levelUp.abilityPointsText = Make<TextMeshProUGUI>();
            manager.levelUp.pointsStart = 4;
            manager.levelUp.tempPower = 2;
            gameObject.SetActive(true);
            return manager;
        }

        // Runs one Utilities command in mode, with its fields set, and checks the block went on.
        static tabletop_utilities RunUtility(Mode _mode, params (string field, object value)[] _fields)
        {
            var block = MakeBlock("Chapter1");
            var utility = AddCommand<tabletop_utilities>(block);
            Set(utility, "controlMode", _mode);
            foreach (var (field, value) in _fields) Set(utility, field, value);
            var next = AddCommand<Probe>(block);
            block.StartExecution();
            Assert.Equal(1, next.runs);
            return utility;
        }

        [Fact]
        public void SelectOnEnableSelectsUnlessTheLastInputWasKeyboard()
        {
            Make<EventSystem>();
            Func<GameObject> enableButton = () =>
            {
                var button = Inactive("Button");
                button.AddComponent<SelectOnEnable>();
                button.SetActive(true);
                return button;
            };

            var withoutStore = enableButton();
            Assert.Same(withoutStore, EventSystem.current.currentSelectedGameObject);

            var store = MakeStore();
            var keyboard = enableButton();
            Assert.Same(withoutStore, EventSystem.current.currentSelectedGameObject);

            store.controlType = eInputLastUsed.controller;
            var controller = enableButton();
            Assert.Same(controller, EventSystem.current.currentSelectedGameObject);
        }

        [Fact]
        public void MessagingCommandsSetTheManagersLoggingAndDisplays()
        {
            var manager = MakeGameManager();
            var block = MakeBlock();
            var logging = AddCommand<tabletop_setlogging>(block);
            Set(logging, "loggingActive", true);
            Set(logging, "threadID", MsgSenderID.Maria);
            var display = AddCommand<tabletop_showmsgdisplay>(block);
            Set(display, "pcActive", true);
            block.StartExecution();

            Assert.True(manager.pcMobileDisplay.threadLoggingActive);
            Assert.Equal(MsgSenderID.Maria, manager.pcMobileDisplay.activeThreadID);
            Assert.True(manager.pcMobileDisplay.pcCanvasParent.activeSelf);
            Assert.False(manager.pcMobileDisplay.mobileCanvasParent.activeSelf);
            Assert.Equal("Logging Active, Maria Thread", logging.GetSummary());
            Assert.Equal("Set PC Active: True Set Mobile Active: False", display.GetSummary());

            Set(logging, "loggingActive", false);
            block.StartExecution();
            Assert.False(manager.pcMobileDisplay.threadLoggingActive);
            Assert.Equal("Logging Inactive", logging.GetSummary());

            UnityEngine.Object.Destroy(manager.gameObject);
            var next = AddCommand<Probe>(block);
            block.StartExecution();
            Assert.Equal(1, next.runs);
        }

        [Fact]
        public void SpawnOverridesAppendPerEnabledRunAndClearWhenDisabled()
        {
            var store = MakeStore();
            var block = MakeBlock();
            var overrides = AddCommand<tabletop_spawn_overrides>(block);
            Set(overrides, "enableSpawnOverrides", true);
            overrides.characterSelection = velnozo.CharacterSelection.FoeGoblin;
            overrides.startHitPoints = 0.755f;
            Assert.Equal("Set FoeGoblin HP: 75%", overrides.GetSummary());
            block.StartExecution();

            var linked = Make<BooleanVariable>();
            linked.Value = true;
            overrides.disable = new BooleanData { booleanRef = linked };
            overrides.turnDelay = 2;
            Assert.Equal("Set FoeGoblin Disabled", overrides.GetSummary());
            overrides.spawnAfterDelay = new BooleanData { booleanRef = Make<BooleanVariable>() };
            Assert.Equal("Set FoeGoblin 2 Turn Spawn Delay", overrides.GetSummary());
            block.StartExecution();

            Assert.True(store.setSpawnOverrides);
            Assert.Equal(2, store.spawnOverrides.Count);
            Assert.False(store.spawnOverrides[0].disable);
            Assert.Equal(0.755f, store.spawnOverrides[0].startHitPoints);
            Assert.True(store.spawnOverrides[1].disable);
            Assert.False(store.spawnOverrides[1].spawnAfterDelay);
            Assert.Equal(2, store.spawnOverrides[1].turnDelay);

            Set(overrides, "enableSpawnOverrides", false);
            block.StartExecution();
            Assert.False(store.setSpawnOverrides);
            Assert.Empty(store.spawnOverrides);
            Assert.Equal("Clear Overrides", overrides.GetSummary());
        }

        [Fact]
        public void UtilitiesLoadTheSavedViewsFromTheNarrativeVariables()
        {
            var manager = MakeGameManager();
            var flowchart = manager.narrativeFlowchart;
            flowchart.SetStringVariable("DialogView", "Phone");
            flowchart.SetStringVariable("Music", "Theme");
            flowchart.SetStringVariable("Background", "Cafe");
            flowchart.SetStringVariable("Speaker", "Judah");
            manager.ambienceSource.clip = manager.ambienceClips[0];
            manager.ambienceSource.Play();

            RunUtility(Mode.LoadSavedEnv);
            Assert.True(manager.sayDialogs.sayDialogPhone.gameObject.activeSelf);
            Assert.True(manager.sayDialogs.menuDialogPhone.gameObject.activeSelf);
            Assert.False(manager.sayDialogs.sayDialog.gameObject.activeSelf);
            Assert.False(manager.sayDialogs.menuDialogPC.gameObject.activeSelf);
            Assert.Same(manager.musicClips[0], manager.musicSource.clip);
            Assert.True(manager.musicSource.isPlaying);
            Assert.False(manager.ambienceSource.isPlaying);
            Assert.Equal("Cafe", manager.backgroundImage.sprite.name);

            RunUtility(Mode.ShowFeedDisplay);
            Assert.True(manager.sayDialogs.menuDialogPC.gameObject.activeSelf);

            RunUtility(Mode.LoadSavedPortraits);
            Assert.Equal("JudahSmile", manager.portraitImages[0].sprite.name);
            Assert.True(manager.portraitImages[1].gameObject.activeSelf);
            Assert.False(manager.portraitImages[2].gameObject.activeSelf);

            RunUtility(Mode.DebugRefreshPortraitDimming);
            Assert.Equal(Color.white, manager.portraitImages[0].color);
            Assert.Equal(Color.grey, manager.portraitImages[1].color);
            Assert.Equal(Color.white, manager.portraitImages[2].color);
        }

        [Fact]
        public void UtilitiesLoadMinigameRecordsWhereToResume()
        {
            var manager = MakeGameManager();
            var store = MakeStore();
            manager.narrativeFlowchart.SetBooleanVariable("MgBattleDone", true);
            RunUtility(Mode.LoadMinigame, ("minigameBlockToReturnTo", "AfterSoccer"));

            Assert.Equal("AfterSoccer", manager.narrativeFlowchart.GetStringVariable("BlockToResume"));
            Assert.False(manager.narrativeFlowchart.GetBooleanVariable("MgBattleDone"));
            Assert.Equal("Chapter1", store.fungusVariables.subChartName);
            Assert.Equal("AfterSoccer", store.blockToResumeAt);
            Assert.Equal(MinigameManager_Script.Minigame.SoccerWave, store.minigameToLoad);
            Assert.Equal("SoccerWave", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void UtilitiesOpenTheSelectorReactionAndLevelUpScreens()
        {
            var manager = MakeGameManager();
            var store = MakeStore();
            var sts = RunUtility(Mode.MinigameStsWindow, ("stsWindowWidth", 40), ("stsSpeed", 3), ("minigameBlockToReturnTo", "AfterSts"));
            Assert.True(store.stsSelector.usingWindow);
            Assert.Equal(40, store.stsSelector.windowWidth);
            Assert.Equal(3f, store.stsSelector.moveSpeed);
            Assert.True(store.stsSelector.stsSelectorCanvas.gameObject.activeSelf);
            Assert.Equal("", store.stsSelector.tmpValueText.text);
            Assert.Equal("Wave", store.stsSelector.tmpButtonText.text);
            Assert.True(store.stsSelector.stsActive);
            Assert.Equal("AfterSts", store.blockToResumeAt);
            Assert.Equal("MinigameStsWindow Width: 40 Speed: 3", sts.GetSummary());

            RunUtility(Mode.ConsequenceDebug);
            Assert.True(store.consequence.reactionCanvas.gameObject.activeSelf);
            Assert.Same(store.consequence.smileFace, store.consequence.particleMat.mainTexture);
            Assert.Equal(6, store.consequence.reactionPS.particleCount);
            store.ConseqenceDisplay(PersistDataStore.MainCharacter.Maria, PersistDataStore.ReactionType.Frown);
            Assert.Same(store.consequence.frownFace, store.consequence.particleMat.mainTexture);

            var levelUp = RunUtility(Mode.LevelUpAvatar, ("levelUp", 2), ("levelUpBlockToResumeAt", "AfterLevel"));
            Assert.Equal("AfterLevel", store.blockToResumeAt);
            Assert.Equal(2, manager.levelUp.level);
            Assert.Equal(4, manager.levelUp.pointsAvailable);
            Assert.Equal(0, manager.levelUp.tempPower);
            Assert.False(manager.levelUp.titleParent.activeSelf);
            Assert.True(manager.levelUp.levelCanvas.gameObject.activeSelf);
            Assert.Equal("4", manager.levelUp.abilityPointsText.text);
            Assert.Equal("LevelUpAvatar", levelUp.GetSummary());
        }

        [Fact]
        public void UtilitiesTrackRoutesGarrethsUnlockAndTheMinigameResult()
        {
            var manager = MakeGameManager();
            var store = MakeStore();
            foreach (var character in new[] { PersistDataStore.MainCharacter.Judah, PersistDataStore.MainCharacter.Maria, PersistDataStore.MainCharacter.Ailyyn })
                RunUtility(Mode.SetRouteComplete, ("characterRouteComplete", character));
            RunUtility(Mode.GetGarrethUnlockState);
            Assert.False(manager.narrativeFlowchart.GetBooleanVariable("GarrethUnlocked"));

            RunUtility(Mode.SetRouteComplete, ("characterRouteComplete", PersistDataStore.MainCharacter.Edith));
            RunUtility(Mode.GetGarrethUnlockState);
            Assert.True(manager.narrativeFlowchart.GetBooleanVariable("GarrethUnlocked"));

            RunUtility(Mode.ResetAllRouteCompletion);
            Assert.All(store.routesComplete, Assert.False);

            store.minigameResult = 2;
            RunUtility(Mode.GetMinigameResult);
            Assert.Equal(2, manager.narrativeFlowchart.GetIntegerVariable("MinigameResult"));
        }

        [Fact]
        public void UtilitiesSaveChapterNamesAndProgressPerSlot()
        {
            var store = MakeStore();
            string[] slots = { "SaveSlot_Alpha", "SaveSlot_Bravo", "SaveSlot_Charlie", "SaveSlot_Delta", "SaveSlot_Echo" };
            Func<string>[] names = { () => store.chapterNameA, () => store.chapterNameB, () => store.chapterNameC, () => store.chapterNameD, () => store.chapterNameE };
            var progress = store.progressOpen;
            Func<int>[] progresses = { () => progress.progressAlpha, () => progress.progressBravo, () => progress.progressCharlie, () => progress.progressDelta, () => progress.progressEcho };
            for (int i = 0; i < slots.Length; i++)
            {
                store.saveSlotName = slots[i];
                var chapter = RunUtility(Mode.SetSaveChapterName, ("chapterName", "Chapter " + i));
                Assert.Equal("Chapter " + i, names[i]());
                Assert.Equal("Chapter " + i, chapter.GetSummary());
                var set = RunUtility(Mode.SetSaveProgress, ("overallProgress", 5));
                var increment = RunUtility(Mode.SetSaveProgress, ("overallProgress", 2), ("incrementProgress", true));
                Assert.Equal(7, progresses[i]());
                Assert.Equal("Set 5/24", set.GetSummary());
                Assert.Equal("Increment 2", increment.GetSummary());
            }

            store.saveSlotName = "saveslot_alpha";
            RunUtility(Mode.SetSaveChapterName, ("chapterName", "Lost"));
            RunUtility(Mode.SetSaveProgress, ("overallProgress", 20));
            Assert.Equal("Chapter 0", store.chapterNameA);
            Assert.Equal(7, progress.progressAlpha);
        }

        [Fact]
        public void EveryUtilityModeContinuesWithoutItsSingletons()
        {
            foreach (Mode mode in Enum.GetValues(typeof(Mode)))
            {
                var utility = RunUtility(mode, ("achievmentIndex", 2));
                if (mode == Mode.UnlockAchievement)
                    Assert.Equal("UnlockAchievement Index 2", utility.GetSummary());
                else if (mode < Mode.MinigameStsWindow)
                    Assert.Equal(mode.ToString(), utility.GetSummary());
            }
            Assert.Null(SceneManager.GetActiveScene().name);
        }
    }
}
