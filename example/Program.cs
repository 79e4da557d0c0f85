// The start: plays the engine's part for one scene. It builds the scene in code with the game's
// managers, runs a Fungus block of the game's own commands and a few frames, and prints what the
// commands and components did. Launch arguments such as -steam or -discord reach PlatformManager.
using System;
using System.IO;
using System.Reflection;
using Fungus;
using SingleNodeBlocker = Pathfinding.SingleNodeBlocker;
using tabletop;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using velnozo;

static class Program
{
    // As a scene load: components added to an inactive object, fields set, then the object activated.
    static T Spawn<T>(string _name, Action<T> _setup = null) where T : Component
    {
        var gameObject = new GameObject(_name);
        // The object is made inactive before any component goes on it. In Unity, components added
        // to an inactive object get Awake and OnEnable only when it is activated, so _setup fills
        // their fields first.
        gameObject.SetActive(false);
        var component = gameObject.AddComponent<T>();
        if (_setup != null) _setup(component);
        // Activation is where Awake runs, so the spawn order in Main is also the wake order. The
        // store is spawned first, so PersistDataStore.instance is already set when the components
        // spawned after it wake.
        gameObject.SetActive(true);
        return component;
    }

    static T AddCommand<T>(Block _block, Action<T> _setup) where T : Command
    {
        // The command lives on the block's own object, and its place in CommandList is its run
        // order. Block.StartExecution numbers commands by list position, so the AddCommand calls
        // below run in the order they are written.
        var command = _block.gameObject.AddComponent<T>();
        _setup(command);
        _block.CommandList.Add(command);
        return command;
    }

    // The inspector's part: sets a serialized field whatever its access.
    static void Set(object _target, string _field, object _value)
    {
        // GetField looks only at the runtime type. A misspelt name, or a private field declared in
        // a base class, gives null, and the SetValue call then throws NullReferenceException. A
        // value of the wrong type makes SetValue throw ArgumentException.
        _target.GetType().GetField(_field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(_target, _value);
    }

    static Tabletop_character Character(string _name, CharacterSelection _selection, CharacterSide _side, int _tile)
    {
        return Spawn<Tabletop_character>(_name, character =>
        {
            // Added inside the setup, while the object is inactive, so the blocker is already on
            // the object when the character's own Awake runs.
            character.gameObject.AddComponent<SingleNodeBlocker>();
            character.characterName = _name;
            character.character = _selection;
            character.characterType = _side;
            character.onTileIndex = _tile;
            // Every character starts at full health, 6 of 6. The spawn override set up later may
            // change the goblin's current points, and the printout after the block shows both
            // numbers.
            character.healthPoints = 6;
            character.healthPointsCurrent = 6;
            character.characterNameText = new GameObject(_name + " label").AddComponent<TextMeshPro>();
            character.healthBarMesh = new GameObject(_name + " health bar").AddComponent<MeshRenderer>();
            // The x position equals the tile index, so tile 0 sits at x 0 and tile 1 at x 1.
            character.transform.position = new Vector3(_tile, 0.5f, 0);
        });
    }

    static void Main()
    {
        // The paths are set before any component is spawned, so anything that reads them while
        // waking sees these values. Path.Combine keeps the "..": with a temp folder of /tmp this
        // gives /tmp/tabletop-example/Assets/../PersistentData, which the file system resolves to
        // a sibling of Assets.
        Application.dataPath = Path.Combine(Path.GetTempPath(), "tabletop-example", "Assets");
        Application.persistentDataPath = Path.Combine(Application.dataPath, "..", "PersistentData");
        Discord.StorageManager.hostPath = Path.Combine(Application.dataPath, "..", "DiscordStorage");

        var store = Spawn<PersistDataStore>("PersistDataStore", s => s.saveSlotName = "SaveSlot_Alpha");
        var story = Spawn<GameManager_Script>("GameManager", manager =>
        {
            manager.narrativeFlowchart = new GameObject("Narrative").AddComponent<Flowchart>();
            manager.pcMobileDisplay.pcCanvasParent = new GameObject("PC canvas");
            manager.pcMobileDisplay.mobileCanvasParent = new GameObject("Mobile canvas");
        });
        // The flowchart made in the setup above gets the class text. tabletopClass 2 is the ranger
        // in the store's numbering, so both agree.
        story.narrativeFlowchart.SetStringVariable("ClassLevel", "Ranger Lvl 1");
        store.tabletopClass = 2;

        var platform = Spawn<PlatformManager>("PlatformManager", manager =>
        {
            manager.buildTarget = PlatformManager.RHBuildTarget.Itch;
            manager.debugData.canvas = new GameObject("Debug canvas").AddComponent<Canvas>();
            manager.debugData.resultsText = new GameObject("Debug results").AddComponent<TextMeshProUGUI>();
            manager.debugData.discordTitleText = new GameObject("Discord title").AddComponent<TextMeshProUGUI>();
            manager.debugData.steamTitleText = new GameObject("Steam title").AddComponent<TextMeshProUGUI>();
            manager.achievements = new[] { new AchievmentInfo { name = "ACH_FIRST_BATTLE" } };
            manager.stats = new[] { new StatInfo { name = "battles_won" } };
            // The SteamManager component goes onto the prefab object itself, still inside the
            // setup, so it is there before PlatformManager wakes.
            manager.steamManagerGO = Engine.Prefab("SteamManager");
            manager.steamManagerGO.AddComponent<SteamManager>();
        });
        // Printed after activation, so any change the manager made to buildTarget while waking is
        // already included.
        Console.WriteLine("Platform: " + platform.buildTarget);

        Spawn<Tabletop_camera>("Camera");
        var battle = Spawn<Tabletop_manager>("Tabletop_manager", manager =>
        {
            manager.flowchart = new GameObject("Battle").AddComponent<Flowchart>();
            manager.gameplay.flyOffSource = Engine.Prefab("Flyoff");
            manager.gameplay.flyOffSource.AddComponent<TextMeshPro>();
            manager.gameplay.flyoffDisplayDuration = 1f;
            manager.gameplay.gravestonePrefab = Engine.Prefab("Gravestone");
            manager.userInterface.gameOverParent = new GameObject("Game over");
            // Starts hidden, so the activeSelf printed after the goblin's defeat shows whether the
            // battle-over screen was turned on.
            manager.userInterface.gameOverParent.SetActive(false);
            manager.userInterface.gameOverDescription = new GameObject("Game over text").AddComponent<TextMeshProUGUI>();
            manager.userInterface.rollInitiativeText = new GameObject("Initiative text").AddComponent<TextMeshProUGUI>();
            manager.tileInstances.Add(new GameObject("Tile 0").AddComponent<Tabletop_tile>());
            manager.tileInstances.Add(new GameObject("Tile 1").AddComponent<Tabletop_tile>());
            // Index 1 is the goblin's tile (onTileIndex 1 below), so this partial cover is the
            // cover named in the first TakeDamage printout.
            manager.tileInstances[1].tileCoverType = TileCoverType.Partial;
        });
        var ranger = Character("Ranger", CharacterSelection.PlayerRanger, CharacterSide.Player, 0);
        var goblin = Character("Goblin", CharacterSelection.FoeGoblin, CharacterSide.Foe, 1);
        battle.gameplay.playerCharacter = ranger;
        // The entry carries both the ranger's CharacterSelection and its instance id. The speech
        // bubble command names PlayerRanger, and its result is read back from this entry's text
        // and image afterwards.
        var speech = new TurnOrderData { character = CharacterSelection.PlayerRanger, charObjID = ranger.GetInstanceID(), parentButton = new GameObject("Ranger turn").AddComponent<Button>(), speechImage = new GameObject("Ranger speech").AddComponent<Image>(), speechTmPro = new GameObject("Ranger speech text").AddComponent<TextMeshProUGUI>() };
        battle.userInterface.turnOrderDisplays.Add(speech);
        Spawn<Tabletop_LevelOverrides>("LevelOverrides", level =>
        {
            level.initialSkipTurns.enableOverride = true;
            level.initialSkipTurns.rangerBoundForTurns = 1;
            level.spawning.enableOverride = true;
            // Spawned after both characters so its spawning elements can refer to them.
            // rangerBoundForTurns 1 is set beside the ranger's skipTurnsCounter in the printout
            // after the block.
            level.spawning.spawningElements = new[] { new SpawningElement { Character = ranger }, new SpawningElement { Character = goblin } };
        });

        var block = new GameObject("Chapter1").AddComponent<Block>();
        // Block and Flowchart share one object because Block.GetFlowchart and
        // Flowchart.ExecuteBlock both look only at the components of their own object.
        block.gameObject.AddComponent<Flowchart>();
        AddCommand<Comment>(block, c => { Set(c, "commenterName", "Narrator"); Set(c, "commentText", "The party meets a goblin on the road"); });
        AddCommand<tabletop_setlogging>(block, c => { Set(c, "loggingActive", true); Set(c, "threadID", MsgSenderID.Maria); });
        AddCommand<tabletop_showmsgdisplay>(block, c => Set(c, "pcActive", true));
        AddCommand<tabletop_spawn_overrides>(block, c => { Set(c, "enableSpawnOverrides", true); c.characterSelection = CharacterSelection.FoeGoblin; c.startHitPoints = 0.5f; });
        AddCommand<tabletop_utilities>(block, c => { Set(c, "controlMode", tabletop_utilities.ControlMode.SetSaveChapterName); Set(c, "chapterName", "The Goblin Road"); });
        AddCommand<tabletop_utilities>(block, c => { Set(c, "controlMode", tabletop_utilities.ControlMode.SetSaveProgress); Set(c, "overallProgress", 3); });
        AddCommand<tabletop_utilities>(block, c => Set(c, "controlMode", tabletop_utilities.ControlMode.UnlockAchievement));
        AddCommand<tabletop_speechbubble>(block, c => { Set(c, "character", CharacterSelection.PlayerRanger); Set(c, "words", "Stand back!"); });
        AddCommand<tabletop_utilities>(block, c => Set(c, "controlMode", tabletop_utilities.ControlMode.RollNextCharacter));
        // If this command does not continue during OnEnter, Block.RunFrom returns at it and
        // IsExecuting stays true. The last command then runs from within the later Continue call.
        AddCommand<tabletop_rolldice>(block, c => Set(c, "waitForRoll", true));
        AddCommand<tabletop_utilities>(block, c => { Set(c, "controlMode", tabletop_utilities.ControlMode.LoadMinigame); Set(c, "minigameBlockToReturnTo", "AfterSoccer"); });

        Console.WriteLine("Block " + block.gameObject.name + ":");
        foreach (var command in block.CommandList)
        {
            // GetCustomAttribute returns null for a command class without CommandInfo, and
            // info.CommandName would then throw, so every command type added here must carry the
            // attribute.
            var info = command.GetType().GetCustomAttribute<CommandInfoAttribute>();
            Console.WriteLine(string.Format("  [{0}] {1}", info.CommandName, command.GetSummary()));
        }

        // StartExecution first numbers and indents the commands, then runs them within this same
        // call until one holds the block.
        block.StartExecution();
        Console.WriteLine("Block waiting on the dice roll: " + block.IsExecuting());
        // Three frames of half a second, 1.5 seconds of game time in all, run before the block is
        // checked again, giving the roll time to finish.
        for (int i = 0; i < 3; i++) Engine.Frame(0.5f);
        Console.WriteLine("Block finished: " + !block.IsExecuting());

        Console.WriteLine(string.Format("Logging thread: {0} {1}; PC display {2}, mobile display {3}", story.pcMobileDisplay.threadLoggingActive, story.pcMobileDisplay.activeThreadID, story.pcMobileDisplay.pcCanvasParent.activeSelf, story.pcMobileDisplay.mobileCanvasParent.activeSelf));
        Console.WriteLine(string.Format("Save slot {0}: chapter '{1}', progress {2}", store.saveSlotName, store.chapterNameA, store.progressOpen.progressAlpha));
        Console.WriteLine(string.Format("Speech: '{0}' shown {1}", speech.speechTmPro.text, speech.speechImage.gameObject.activeSelf));
        Console.WriteLine("Initiative: " + battle.userInterface.rollInitiativeText.text);
        Console.WriteLine(string.Format("Minigame: scene {0}, resume at {1} in {2}", SceneManager.GetActiveScene().name, store.blockToResumeAt, store.fungusVariables.subChartName));
        Console.WriteLine(string.Format("Level overrides: ranger skips {0} turn(s), goblin starts at {1} of {2} HP, overrides left {3}", ranger.skipTurnsCounter, goblin.healthPointsCurrent, goblin.healthPoints, store.spawnOverrides.Count));

        goblin.TakeDamage(2);
        // Indexing flyOffsPool[0] throws if the pool is still empty at this point.
        Console.WriteLine(string.Format("Goblin on partial cover takes 2: {0} HP left, fly-off '{1}'", goblin.healthPointsCurrent, battle.gameplay.flyOffsPool[0].text));
        goblin.TakeDamage(4);
        // goblin == null uses Unity's overloaded equality, which is true once the object has been
        // destroyed even though the C# reference remains. GameObject.Find looks for the "(Clone)"
        // name Instantiate gives copies. It returns null if no such object is active, and
        // .transform would then throw.
        Console.WriteLine(string.Format("Goblin defeated: {0}; battle over: {1} '{2}'; gravestone at {3}", goblin == null, battle.userInterface.gameOverParent.activeSelf, battle.userInterface.gameOverDescription.text, GameObject.Find("Gravestone(Clone)").transform.position));
        // The Flowchart returns false for a variable that was never set, so false here cannot tell
        // an unset variable from one set to false.
        Console.WriteLine("Battle flowchart FoeGoblinDefeated: " + battle.flowchart.GetBooleanVariable("FoeGoblinDefeated"));

        platform.SetActivity("In Battle", "Fighting a goblin", "logo", "", "Adventure", "");
        platform.SaveScreenshot();
        // One more frame after the activity and screenshot calls lets work done on the next frame
        // appear in the results text.
        Engine.Frame(0.5f);
        Console.WriteLine("Platform results: " + platform.debugData.resultsText.text);
        // The Steamworks calls are made only for a Steam build target. Other targets instead check
        // for the screenshot file under the name PlatformManager.ScreenShotName gives.
        if (platform.buildTarget == PlatformManager.RHBuildTarget.Steam)
            Console.WriteLine("Steam rich presence: " + Steamworks.SteamFriends.GetRichPresence("#Status_AtMainMenu") + ", screenshots: " + Steamworks.SteamScreenshots.triggeredCount);
        else
            Console.WriteLine("Screenshot saved: " + File.Exists(PlatformManager.ScreenShotName()));
    }
}
