/*
 * Multi-purpose command: the chosen ControlMode picks one action on a game singleton (the game
 * manager, persistent data store, platform manager or tabletop manager), after which the command
 * always continues. Most fields are read by only one or two modes, so a field matters only when
 * its mode is selected. The two save modes route, by the store's current save slot name, to one of
 * five per-slot fields. The summary shows the mode name, with extra detail for a few modes.
 */
using UnityEngine;

namespace Fungus
{
	[CommandInfo(	"TORBEVIA Custom",
					"Utilities",
					"Does various jobs that is better to have a CC for than scripting command",
					0)]
	[AddComponentMenu("")]
	public class tabletop_utilities : Command
	{
		/// <summary>
		/// Unity serializes enum fields by their int value, which comes from the declared order, so
		/// inserting or reordering entries changes the mode that already-saved commands hold.
		/// </summary>
		public enum ControlMode
		{
			RollNextCharacter,
			ShowFeedDisplay,
			LoadSavedEnv,
			LoadSavedPortraits,
			DebugRefreshPortraitDimming,
			LoadMinigame,
			UnlockAchievement,
			GlobalStatIncrement,
			MinigameStsWindow,
			ConsequenceDebug,
			LevelUpAvatar,
			SetRouteComplete,
			ResetAllRouteCompletion,
			GetGarrethUnlockState,
			GetMinigameResult,
			SetSaveChapterName,
			SetSaveProgress,
		}

		[SerializeField] protected ControlMode controlMode;
		
		[Header("Minigames")]
		[SerializeField] protected tabletop.MinigameManager_Script.Minigame minigameToLoad;
		/// <summary>
		/// Name of the block to resume. LoadMinigame writes it to a flowchart string variable and
		/// to the data store, and MinigameStsWindow writes it to the store.
		/// </summary>
		[SerializeField] protected string minigameBlockToReturnTo;
		/// <summary>
		/// The STS fields are read only by MinigameStsWindow; the button name goes to the selector
		/// as its second argument, after an empty first argument.
		/// </summary>
		[SerializeField] protected string stsButtonName = "Wave";
		[SerializeField] protected int stsWindowWidth;
		[SerializeField] protected int stsSpeed;
		
		[Header("Achievements & Stats")]
		[Tooltip("Used in: UnlockAchievement, GlobalStatIncrement")]
		[SerializeField] protected int achievmentIndex;
		[SerializeField] protected int statIncrement;
		
		[Header("Level Up")]
		[Tooltip("Used in: LevelUp Avatar 1,2,3 are the only valid values")]
		[SerializeField] protected int levelUp;
		[SerializeField] protected string levelUpBlockToResumeAt;
		/// <summary>
		/// Read only by SetRouteComplete; ResetAllRouteCompletion ignores it and clears the five
		/// characters named in its case.
		/// </summary>
		[SerializeField] protected tabletop.PersistDataStore.MainCharacter characterRouteComplete;

		[Header("Save Progress")]
		[SerializeField] protected string chapterName;
		/// <summary>
		/// Either the new progress value or, with incrementProgress, the amount added to the slot's
		/// current value.
		/// </summary>
		[Tooltip("In chapters: 1-24 is valid")][SerializeField] protected int overallProgress;
		[Tooltip("Check to increment rather than just setting progress directly")][SerializeField] protected bool incrementProgress;

		//--------------------------------------------------//

		public override void OnEnter()
		{
			// Each case starts with a null check on one singleton; if that singleton is missing,
			// the action is skipped and the command still continues.
			switch(controlMode)
			{
				case ControlMode.RollNextCharacter:
					if(velnozo.Tabletop_manager.instance != null)
						velnozo.Tabletop_manager.instance.RollNextOtherCharacter();
				break;
				
				case ControlMode.ShowFeedDisplay:
					if(tabletop.GameManager_Script.instance != null)
						tabletop.GameManager_Script.instance.ShowPcChoiceDisplay(true);
				break;
				
				case ControlMode.LoadSavedEnv:
					if(tabletop.GameManager_Script.instance != null)
					{
						tabletop.GameManager_Script.instance.LoadDialogs();
						tabletop.GameManager_Script.instance.LoadMusicAmbience();
						tabletop.GameManager_Script.instance.LoadBackgroundView();
					}
				break;
				
				case ControlMode.LoadSavedPortraits:
					if(tabletop.GameManager_Script.instance != null)	tabletop.GameManager_Script.instance.LoadPortraits();
				break;
				
				case ControlMode.DebugRefreshPortraitDimming:
					if(tabletop.GameManager_Script.instance != null)	tabletop.GameManager_Script.instance.RefreshPortraitStringVarDimming();
				break;
				
				case ControlMode.LoadMinigame:
					if(tabletop.GameManager_Script.instance != null)
					{
						// Sets the resume block name and resets MgBattleDone to false on the
						// narrative flowchart, and stores this command's flowchart name, all
						// before LoadMinigame is called; the resume block reaches the data store
						// only afterwards.
						tabletop.GameManager_Script.instance.narrativeFlowchart.SetStringVariable("BlockToResume", minigameBlockToReturnTo);
						tabletop.GameManager_Script.instance.narrativeFlowchart.SetBooleanVariable("MgBattleDone", false);
						
						tabletop.PersistDataStore.instance.fungusVariables.subChartName = ParentBlock.GetFlowchart().GetName();
						
						tabletop.GameManager_Script.instance.LoadMinigame(minigameToLoad);
						
						tabletop.PersistDataStore.instance.blockToResumeAt = minigameBlockToReturnTo;
					}
				break;
				
				case ControlMode.UnlockAchievement:
					if(tabletop.PlatformManager.instance != null)
						tabletop.PlatformManager.instance.UnlockAchievement(achievmentIndex);
				break;
				
				case ControlMode.GlobalStatIncrement:
					if(tabletop.PlatformManager.instance != null)
						tabletop.PlatformManager.instance.IncrementStat(achievmentIndex, statIncrement);
				break;
				
				case ControlMode.MinigameStsWindow:
					if(tabletop.PersistDataStore.instance != null)
					{
						// Opens the STS window with the given width and speed, shows its selector,
						// then records the resume block and SoccerWave as the minigame to load,
						// whatever minigameToLoad is set to.
						tabletop.PersistDataStore.instance.StsSetWindow(true, stsWindowWidth, stsSpeed);
						tabletop.PersistDataStore.instance.ShowStsSelector("", stsButtonName);
						tabletop.PersistDataStore.instance.blockToResumeAt = minigameBlockToReturnTo;
						tabletop.PersistDataStore.instance.minigameToLoad = tabletop.MinigameManager_Script.Minigame.SoccerWave;
					}
				break;
				
				case ControlMode.ConsequenceDebug:
					if(tabletop.PersistDataStore.instance != null)
						tabletop.PersistDataStore.instance.ConseqenceDisplay(tabletop.PersistDataStore.MainCharacter.Garreth, tabletop.PersistDataStore.ReactionType.Smile);
				break;
				
				case ControlMode.LevelUpAvatar:
					if(tabletop.GameManager_Script.instance != null)
					{
						// The resume block is stored before the level-up screen is shown.
						tabletop.PersistDataStore.instance.blockToResumeAt = levelUpBlockToResumeAt;
						tabletop.GameManager_Script.instance.ShowLevelUpScreen(levelUp);
					}
				break;
				
				case ControlMode.SetRouteComplete:
					if(tabletop.PersistDataStore.instance != null)
						tabletop.PersistDataStore.instance.SetRouteComplete(characterRouteComplete, true);
				break;
				
				case ControlMode.ResetAllRouteCompletion:
					if(tabletop.PersistDataStore.instance != null)
					{
						tabletop.PersistDataStore.instance.SetRouteComplete(tabletop.PersistDataStore.MainCharacter.Ailyyn, false);
						tabletop.PersistDataStore.instance.SetRouteComplete(tabletop.PersistDataStore.MainCharacter.Edith, false);
						tabletop.PersistDataStore.instance.SetRouteComplete(tabletop.PersistDataStore.MainCharacter.Garreth, false);
						tabletop.PersistDataStore.instance.SetRouteComplete(tabletop.PersistDataStore.MainCharacter.Judah, false);
						tabletop.PersistDataStore.instance.SetRouteComplete(tabletop.PersistDataStore.MainCharacter.Maria, false);
					}
				break;
				
				case ControlMode.GetGarrethUnlockState:
					if(tabletop.GameManager_Script.instance != null)	tabletop.GameManager_Script.instance.GetGarrethUnlockState();
				break;
				
				case ControlMode.GetMinigameResult:
					if(tabletop.GameManager_Script.instance != null)	tabletop.GameManager_Script.instance.GetMinigameResult();
				break;
				
				case ControlMode.SetSaveChapterName:
					if(tabletop.PersistDataStore.instance != null)
					{
						// Slot names must match exactly, including case; any other slot name
						// leaves every chapter name unchanged. E.g. slot "SaveSlot_Charlie" writes
						// chapterNameC.
						if(string.Equals(tabletop.PersistDataStore.instance.saveSlotName, "SaveSlot_Alpha"))	tabletop.PersistDataStore.instance.chapterNameA = chapterName;
						else if(string.Equals(tabletop.PersistDataStore.instance.saveSlotName, "SaveSlot_Bravo"))	tabletop.PersistDataStore.instance.chapterNameB = chapterName;
						else if(string.Equals(tabletop.PersistDataStore.instance.saveSlotName, "SaveSlot_Charlie"))	tabletop.PersistDataStore.instance.chapterNameC = chapterName;
						else if(string.Equals(tabletop.PersistDataStore.instance.saveSlotName, "SaveSlot_Delta"))	tabletop.PersistDataStore.instance.chapterNameD = chapterName;
						else if(string.Equals(tabletop.PersistDataStore.instance.saveSlotName, "SaveSlot_Echo"))	tabletop.PersistDataStore.instance.chapterNameE = chapterName;
					}
				break;
				
				case ControlMode.SetSaveProgress:
					if(tabletop.PersistDataStore.instance != null)
					{
						// Same slot routing as SetSaveChapterName. Without incrementProgress the
						// slot's progress is replaced; with it the value is added, e.g. progress
						// 10 plus overallProgress 2 gives 12. Values are stored as given, whatever
						// the tooltip's range.
						if(string.Equals(tabletop.PersistDataStore.instance.saveSlotName, "SaveSlot_Alpha"))
						{
							if(!incrementProgress)	tabletop.PersistDataStore.instance.progressOpen.progressAlpha = overallProgress;
							else					tabletop.PersistDataStore.instance.progressOpen.progressAlpha = tabletop.PersistDataStore.instance.progressOpen.progressAlpha + overallProgress;
						}
						else if(string.Equals(tabletop.PersistDataStore.instance.saveSlotName, "SaveSlot_Bravo"))
						{
							if(!incrementProgress)	tabletop.PersistDataStore.instance.progressOpen.progressBravo = overallProgress;
							else					tabletop.PersistDataStore.instance.progressOpen.progressBravo = tabletop.PersistDataStore.instance.progressOpen.progressBravo + overallProgress;
						}
						else if(string.Equals(tabletop.PersistDataStore.instance.saveSlotName, "SaveSlot_Charlie"))
						{
							if(!incrementProgress)	tabletop.PersistDataStore.instance.progressOpen.progressCharlie = overallProgress;
							else					tabletop.PersistDataStore.instance.progressOpen.progressCharlie = tabletop.PersistDataStore.instance.progressOpen.progressCharlie + overallProgress;
						}
						else if(string.Equals(tabletop.PersistDataStore.instance.saveSlotName, "SaveSlot_Delta"))
						{
							if(!incrementProgress)	tabletop.PersistDataStore.instance.progressOpen.progressDelta = overallProgress;
							else					tabletop.PersistDataStore.instance.progressOpen.progressDelta = tabletop.PersistDataStore.instance.progressOpen.progressDelta + overallProgress;
						}
						else if(string.Equals(tabletop.PersistDataStore.instance.saveSlotName, "SaveSlot_Echo"))
						{
							if(!incrementProgress)	tabletop.PersistDataStore.instance.progressOpen.progressEcho = overallProgress;
							else					tabletop.PersistDataStore.instance.progressOpen.progressEcho = tabletop.PersistDataStore.instance.progressOpen.progressEcho + overallProgress;
						}
					}
				break;
			}

			// Runs after every mode, including modes whose singleton was missing, so the block
			// does not wait on this command.
			Continue();
		}

		//--------------------------------------------------//
		
		public override Color GetButtonColor()
		{
			return new Color32(200, 250, 220, 255);
		}
		
		//--------------------------------------------------//

		public override string GetSummary()
		{
			// Only four modes add detail; e.g. SetSaveProgress with overallProgress 5 shows "Set
			// 5/24", or "Increment 5" when incrementing. Every other mode shows just its enum
			// name.
			if(controlMode == ControlMode.UnlockAchievement)
				return string.Format("{0} Index {1}", controlMode.ToString(), achievmentIndex);
			else if(controlMode == ControlMode.MinigameStsWindow)
				return string.Format("{0} Width: {1} Speed: {2}", controlMode.ToString(), stsWindowWidth, stsSpeed);
			else if(controlMode == ControlMode.SetSaveChapterName)
			{
				return string.Format("{0}", chapterName);
			}
			else if(controlMode == ControlMode.SetSaveProgress)
			{
				if(!incrementProgress)	return string.Format("Set {0}/24", overallProgress);
				else					return string.Format("Increment {0}", overallProgress);
			}
			else
				return string.Format("{0}", controlMode.ToString());
		}
	}
}
