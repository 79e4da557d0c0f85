using Fungus;
using Pathfinding;
using tabletop;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using velnozo;
using Xunit;

namespace Tests
{
    public class BattleTests : SceneTest
    {
        static Tabletop_manager MakeManager()
        {
            var gameObject = Inactive("Battle");
            var manager = gameObject.AddComponent<Tabletop_manager>();
            manager.flowchart = Make<Flowchart>("BattleFlowchart");
            manager.gameplay.flyOffSource = Engine.Prefab("Flyoff");
            manager.gameplay.flyOffSource.AddComponent<TextMeshPro>();
            manager.gameplay.flyoffDisplayDuration = 1f;
            manager.gameplay.gravestonePrefab = Engine.Prefab("Gravestone");
            manager.userInterface.gameOverParent = Inactive("GameOver");
            manager.userInterface.gameOverDescription = Make<TextMeshProUGUI>();
            manager.userInterface.rollInitiativeText = Make<TextMeshProUGUI>();
            manager.userInterface.speechDisplayTime = 1f;
            foreach (var cover in new[] { TileCoverType.None, TileCoverType.Partial, TileCoverType.Full })
            {
                var tile = Make<Tabletop_tile>();
                tile.tileCoverType = cover;
                manager.tileInstances.Add(tile);
            }
            gameObject.SetActive(true);
            return manager;
        }

        static Tabletop_character MakeCharacter(string _name, CharacterSelection _selection, CharacterSide _side, int _tile = 0)
        {
            var gameObject = Inactive(_name);
            gameObject.AddComponent<SingleNodeBlocker>();
            var character = gameObject.AddComponent<Tabletop_character>();
            character.characterName = _name;
            character.character = _selection;
            character.characterType = _side;
            character.onTileIndex = _tile;
            character.healthPoints = 4;
            character.healthPointsCurrent = 10;
            character.characterNameText = Make<TextMeshPro>(_name + "Label");
            character.healthBarMesh = Make<MeshRenderer>(_name + "Bar");
            gameObject.transform.position = new Vector3(2, 1, 3);
            gameObject.SetActive(true);
            return character;
        }

        static TurnOrderData AddTurnOrder(Tabletop_manager _manager, Tabletop_character _character)
        {
            var entry = new TurnOrderData { character = _character.character, charObjID = _character.GetInstanceID(), parentButton = Make<Button>(), speechImage = Make<Image>(), speechTmPro = Make<TextMeshProUGUI>() };
            entry.speechImage.gameObject.SetActive(false);
            _manager.userInterface.turnOrderDisplays.Add(entry);
            return entry;
        }

        [Fact]
        public void CharactersRegisterOnEnableEvenBeforeTheManagerAndLeaveOnDisable()
        {
            var early = MakeCharacter("Early", CharacterSelection.PlayerRanger, CharacterSide.Player);
            var manager = MakeManager();
            var late = MakeCharacter("Late", CharacterSelection.FoeOgre, CharacterSide.Foe);
            Assert.Equal(new[] { late }, manager.characterInstances);

            Frames(1);
            Assert.Equal(new[] { late, early }, manager.characterInstances);
            Assert.False(early.characterNameText.gameObject.activeSelf);
            Assert.True(early.nodeBlocker.isBlocking);

            late.gameObject.SetActive(false);
            Assert.Equal(new[] { early }, manager.characterInstances);
        }

        [Fact]
        public void DamageIsReducedByTheTilesCoverAndFliesOff()
        {
            var manager = MakeManager();
            var open = MakeCharacter("Open", CharacterSelection.FoeGoblin, CharacterSide.Foe, 0);
            var partial = MakeCharacter("Partial", CharacterSelection.FoeOgre, CharacterSide.Foe, 1);
            var full = MakeCharacter("Full", CharacterSelection.FoeSpider, CharacterSide.Foe, 2);
            open.TakeDamage(3);
            partial.TakeDamage(3);
            full.TakeDamage(3);

            Assert.Equal(7, open.healthPointsCurrent);
            Assert.Equal(7.75, partial.healthPointsCurrent);
            Assert.Equal(8.5, full.healthPointsCurrent);
            var flyoffs = manager.gameplay.flyOffsPool;
            Assert.Equal(new[] { "-3 HP", "-2.25 HP", "-1.5 HP" }, flyoffs.ConvertAll(flyoff => flyoff.text));
            Assert.Equal(Color.red, flyoffs[0].color);
            Assert.Equal(new Vector3(2, 3, 3), flyoffs[0].transform.position);
            Assert.True(manager.flowchart.GetBooleanVariable("FoeOgreDamaged"));
            Assert.False(manager.flowchart.GetBooleanVariable("FoeOgreDefeated"));

            Frames(4);
            Assert.False(flyoffs[0].gameObject.activeSelf);
            open.TakeDamage(1);
            Assert.Equal(3, flyoffs.Count);
            Assert.Equal("-1 HP", flyoffs[0].text);
        }

        [Fact]
        public void DeathLeavesAGravestoneAndEndsTheBattleWhenTheLastFoeFalls()
        {
            var manager = MakeManager();
            manager.gameplay.useAstar = true;
            MakeCharacter("Ranger", CharacterSelection.PlayerRanger, CharacterSide.Player, 1);
            var goblin = MakeCharacter("Goblin", CharacterSelection.FoeGoblin, CharacterSide.Foe, 0);
            var entry = AddTurnOrder(manager, goblin);
            manager.tileInstances[0].occupationState = TileOccupationType.Foe;
            manager.tileInstances[0].characterOnTile = goblin;
            goblin.healthPointsCurrent = 3;
            Frames(1);
            var blocker = goblin.nodeBlocker;

            goblin.TakeDamage(3);
            Assert.True(goblin == null);
            var gravestone = GameObject.Find("Gravestone(Clone)");
            Assert.Equal(new Vector3(2, -0.02f, 3), gravestone.transform.position);
            Assert.Empty(manager.userInterface.turnOrderDisplays);
            Assert.True(entry.parentButton == null);
            Assert.Equal(TileOccupationType.Empty, manager.tileInstances[0].occupationState);
            Assert.Null(manager.tileInstances[0].characterOnTile);
            Assert.Single(manager.characterInstances);
            Assert.True(manager.userInterface.gameOverParent.activeSelf);
            Assert.Equal("Victory", manager.userInterface.gameOverDescription.text);
            Assert.True(manager.flowchart.GetBooleanVariable("FoeGoblinDefeated"));
            Assert.False(blocker.isBlocking);
        }

        [Fact]
        public void TheBattleIsLostOnlyWhenThePlayersSideIsGone()
        {
            var manager = MakeManager();
            var cleric = MakeCharacter("Cleric", CharacterSelection.FriendCleric, CharacterSide.Friend);
            MakeCharacter("Ogre", CharacterSelection.FoeOgre, CharacterSide.Foe);
            manager.CheckCharactersList();
            Assert.False(manager.userInterface.gameOverParent.activeSelf);

            manager.gameplay.gameOverOnPlayerDeath = true;
            manager.CheckCharactersList();
            Assert.Equal("Defeat", manager.userInterface.gameOverDescription.text);

            manager.userInterface.gameOverParent.SetActive(false);
            manager.gameplay.gameOverOnPlayerDeath = false;
            cleric.gameObject.SetActive(false);
            manager.continueGameOnLoss = true;
            manager.continueOnLossBlockName = "BackToStory";
            var block = manager.flowchart.gameObject.AddComponent<Block>();
            block.BlockName = "BackToStory";
            var story = AddCommand<Probe>(block);
            manager.CheckCharactersList();
            Assert.Equal(1, story.runs);
            Assert.False(manager.userInterface.gameOverParent.activeSelf);
        }

        [Fact]
        public void WithGameOverOnAlliesDeadTheBattleIsLostWhenTheLastFriendFalls()
        {
            var manager = MakeManager();
            manager.gameplay.gameOverOnAlliesDead = true;
            MakeCharacter("Ranger", CharacterSelection.PlayerRanger, CharacterSide.Player, 1);
            var cleric = MakeCharacter("Cleric", CharacterSelection.FriendCleric, CharacterSide.Friend, 0);
            MakeCharacter("Ogre", CharacterSelection.FoeOgre, CharacterSide.Foe, 2);
            manager.CheckCharactersList();
            Assert.False(manager.userInterface.gameOverParent.activeSelf);

            cleric.healthPointsCurrent = 3;
            cleric.TakeDamage(3);
            Assert.True(manager.userInterface.gameOverParent.activeSelf);
            Assert.Equal("Defeat", manager.userInterface.gameOverDescription.text);
        }

        [Fact]
        public void SpeechBubbleShowsTheWordsOnTheCharactersEntryForAWhile()
        {
            var manager = MakeManager();
            var cleric = MakeCharacter("Cleric", CharacterSelection.FriendCleric, CharacterSide.Friend);
            var entry = AddTurnOrder(manager, cleric);
            var block = MakeBlock();
            var speech = AddCommand<tabletop_speechbubble>(block);
            Set(speech, "character", CharacterSelection.FriendCleric);
            Set(speech, "words", "Hold the line!");
            var next = AddCommand<Probe>(block);

            block.StartExecution();
            Assert.Equal("Hold the line!", entry.speechTmPro.text);
            Assert.True(entry.speechImage.gameObject.activeSelf);
            Assert.Equal(1, next.runs);
            Assert.Equal("FriendCleric: 'Hold the line!'", speech.GetSummary());
            Frames(4);
            Assert.False(entry.speechImage.gameObject.activeSelf);

            Set(speech, "character", CharacterSelection.FoeOgre);
            block.StartExecution();
            Assert.False(entry.speechImage.gameObject.activeSelf);

            Object.Destroy(manager.gameObject);
            block.StartExecution();
            Assert.Equal(3, next.runs);
        }

        [Fact]
        public void ASecondSpeechLineStaysShownForTheFullTime()
        {
            var manager = MakeManager();
            var druid = MakeCharacter("Druid", CharacterSelection.PlayerDruid, CharacterSide.Player);
            var entry = AddTurnOrder(manager, druid);
            var block = MakeBlock();
            var speech = AddCommand<tabletop_speechbubble>(block);
            Set(speech, "character", CharacterSelection.PlayerDruid);
            Set(speech, "words", "Again!");
            block.StartExecution();
            Frames(2);

            Set(speech, "words", "Once more!");
            block.StartExecution();
            Frames(3);
            Assert.True(entry.speechImage.gameObject.activeSelf);
            Assert.Equal("Once more!", entry.speechTmPro.text);
            Frames(1);
            Assert.False(entry.speechImage.gameObject.activeSelf);
        }

        [Fact]
        public void RollNextCharacterRollsOncePerRunSkippingThePlayer()
        {
            var manager = MakeManager();
            var player = MakeCharacter("Ranger", CharacterSelection.PlayerRanger, CharacterSide.Player);
            var goblin = MakeCharacter("Goblin", CharacterSelection.FoeGoblin, CharacterSide.Foe);
            var ogre = MakeCharacter("Ogre", CharacterSelection.FoeOgre, CharacterSide.Foe);
            manager.gameplay.playerCharacter = player;
            var block = MakeBlock();
            Set(AddCommand<tabletop_utilities>(block), "controlMode", tabletop_utilities.ControlMode.RollNextCharacter);

            block.StartExecution();
            Assert.InRange(goblin.initiativeRoll, 1, 20);
            Assert.Equal(0, ogre.initiativeRoll);
            Assert.Equal("Goblin: " + goblin.initiativeRoll, manager.userInterface.rollInitiativeText.text);
            block.StartExecution();
            Assert.InRange(ogre.initiativeRoll, 1, 20);
            block.StartExecution();
            Assert.Equal(0, player.initiativeRoll);
            Assert.Equal("Ogre: " + ogre.initiativeRoll, manager.userInterface.rollInitiativeText.text);
        }

        static Tabletop_LevelOverrides MakeOverrides(params Tabletop_character[] _characters)
        {
            var gameObject = Inactive("LevelOverrides");
            var overrides = gameObject.AddComponent<Tabletop_LevelOverrides>();
            overrides.spawning.spawningElements = System.Array.ConvertAll(_characters, character => new SpawningElement { Character = character });
            return overrides;
        }

        [Fact]
        public void LevelOverridesApplyEveryEnabledSettingAtStart()
        {
            var camera = Make<Tabletop_camera>();
            var store = Make<PersistDataStore>();
            var manager = MakeManager();
            var druid = MakeCharacter("Druid", CharacterSelection.PlayerDruid, CharacterSide.Player);
            var cleric = MakeCharacter("Cleric", CharacterSelection.FriendCleric, CharacterSide.Friend);
            var goblin = MakeCharacter("Goblin", CharacterSelection.FoeGoblin, CharacterSide.Foe);
            var ogre = MakeCharacter("Ogre", CharacterSelection.FoeOgre, CharacterSide.Foe);
            ogre.skipTurnsCounter = 9;

            // The story left an override for the ogre through the Battle Spawn Overrides command.
            var block = MakeBlock();
            var spawnOverride = AddCommand<tabletop_spawn_overrides>(block);
            Set(spawnOverride, "enableSpawnOverrides", true);
            spawnOverride.characterSelection = CharacterSelection.FoeOgre;
            spawnOverride.spawnAfterDelay = new BooleanData(true);
            spawnOverride.turnDelay = 3;
            block.StartExecution();

            var overrides = MakeOverrides(druid, cleric, goblin, ogre);
            overrides.camLimits = new CameraLimitsOverrideData { enableOverride = true, minX = -2, maxX = 3, minZ = -5, maxZ = 6 };
            overrides.misc = new MiscOverrideData { continueGameOnLoss = true, continueOnLossBlockName = "Lost", enableTutorial = true, levelUpDebugVal = 3 };
            overrides.initialSkipTurns = new InitialBindingOverrideData { enableOverride = true, druidBoundForTurns = 2, clericBoundForTurns = 1 };
            overrides.spawning.enableOverride = true;
            overrides.spawning.spawningElements[1].startHitPoints = 0.5f;
            overrides.spawning.spawningElements[2].disable = true;
            overrides.gameObject.SetActive(true);
            Frames(1);

            Assert.Equal(new[] { -2, 3, -5, 6 }, new[] { camera.limitMinX, camera.limitMaxX, camera.limitMinZ, camera.limitMaxZ });
            Assert.True(manager.continueGameOnLoss);
            Assert.Equal("Lost", manager.continueOnLossBlockName);
            Assert.True(manager.tutorial.enableTutorial);
            Assert.Equal(3, store.loadLevelTarget);
            Assert.Equal(2, druid.skipTurnsCounter);
            Assert.Equal(1, cleric.skipTurnsCounter);
            Assert.Equal(9, ogre.skipTurnsCounter);
            Assert.Equal(2, cleric.healthPointsCurrent);
            Assert.True(goblin == null);
            Assert.False(ogre.gameObject.activeSelf);
            Assert.Equal(3, ogre.spawnDelayCounter);
            Assert.Equal(new[] { ogre }, manager.delaySpawnCharacters);
            Assert.Equal(new[] { druid, cleric }, manager.characterInstances);
            Assert.Empty(store.spawnOverrides);
            Assert.False(store.setSpawnOverrides);
        }

        [Fact]
        public void LevelOverridesLeaveTheBattleAsSetWhenDisabled()
        {
            var camera = Make<Tabletop_camera>();
            var store = Make<PersistDataStore>();
            store.loadLevelTarget = 1;
            store.setSpawnOverrides = true;
            store.spawnOverrides.Add(new SpawningSetElement { characterSelection = CharacterSelection.FoeGoblin, disable = true });
            var manager = MakeManager();
            manager.continueGameOnLoss = true;
            manager.continueOnLossBlockName = "Before";
            var goblin = MakeCharacter("Goblin", CharacterSelection.FoeGoblin, CharacterSide.Foe);
            goblin.skipTurnsCounter = 4;

            var overrides = MakeOverrides(goblin);
            overrides.misc = new MiscOverrideData { continueOnLossBlockName = "Ignored", levelUpDebugVal = 4, endAfterRounds = 5, endAfterRoundsBlockName = "RoundsUp" };
            overrides.gameObject.SetActive(true);
            Frames(1);

            Assert.Equal(0, camera.limitMaxX);
            Assert.False(manager.continueGameOnLoss);
            Assert.True(manager.endBattleAfterRounds);
            Assert.Equal(5, manager.endBattleRoundsCount);
            Assert.Equal("RoundsUp", manager.continueOnLossBlockName);
            Assert.False(manager.tutorial.enableTutorial);
            Assert.Equal(1, store.loadLevelTarget);
            Assert.Equal(4, goblin.skipTurnsCounter);
            Assert.True(overrides.spawning.spawningElements[0].disable);
            Assert.True(goblin != null);
            Assert.Empty(store.spawnOverrides);
        }
    }
}
