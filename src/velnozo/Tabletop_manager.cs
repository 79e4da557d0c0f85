using UnityEngine;
using Fungus;
using System;

using System.Collections;
using System.Collections.Generic;

using Pathfinding;

namespace velnozo {
//tileColours
[Serializable]
public class TileColoursData {
		/// <summary>
		/// Opacity values are fractions from 0 to 1.
		/// </summary>
		[Range(0f, 1f)]
		public float unselectedOpacity;

		public Color defaultColour;
		public Color pathColour;
		public Color moveRangeColour;
		public Color attackRangeColour;
		public Color friendOccupiedColour;
		public Color foeOccupiedColour;
		public Color playerOccupiedColour;
		public Color coverPartialColour;
		public Color coverFullColour;
		public Color coverObstacleColour;
		public GameObject tileHighlight;

		[Range(0f, 1f)]
		public float moveOrSelectOpacity = 0.5f;
		[Range(0f, 1f)]
		public float moveAndSelctOpacity = 0.75f;
		[Range(0f, 1f)]
		public float occupiedOpacity = 0.8f;

		public Color flyoffDamageColour;
		public Color flyoffHealColour;
		public Color flyoffBoostColour;
		public Color flyoffDebuffColour;
}
[Serializable]
public class GameplayData {

		public Tabletop_character controlCharacter;
		[HideInInspector]
		public Tabletop_character playerCharacter;
		[HideInInspector]
		public Tabletop_character currentTurnCharacter;
		[HideInInspector]
		public int currentTurnCharacterIndex;
		[HideInInspector]
		public bool turnMovePhase;
		public int roundsPlayed;
		public List<TMPro.TextMeshPro> flyOffsPool = new List<TMPro.TextMeshPro>();
		public GameObject flyOffSource;
		public float flyoffDisplayDuration;
		public float flyoffFadeTime;

		/// <summary>
		/// Fraction of damage removed: TakeDamage multiplies by 1 minus this, so 0.25 keeps 75% and
		/// 0.5 keeps 50%.
		/// </summary>
		public float coverPartialDmgReduction = 0.25f;
		public float coverFullDmgReduction = 0.5f;


		public float characterRotateTime;
		public GameObject gravestonePrefab;
		public bool gameOverOnPlayerDeath;
		public bool gameOverOnAlliesDead;


		[Header("Abilities")]
		public Tabletop_ability_data abilityDataSO;

		[Header("AI")]
		[Tooltip("When on prevents a ~1000ms freeze when AI work out there movement choices however they can take up to 16s to do something")]
		public bool useAsyncAiViablility;
		/// <summary>
		/// Random range added to AI scoring so equally weighted choices can vary.
		/// </summary>
		public float randomMin = -1f;
		public float randomMax = 1f;
		/// <summary>
		/// AI weighting per cover type; higher values make covered tiles more attractive.
		/// </summary>
		public int coverNoneVal = 1;
		public int coverPartialVal = 5;
		public int coverFullVal = 10;
		public int proximityMultiplier = 2;
		public int proximityPerTileSearchDist = 5;
		[Tooltip("The weighting multiplier for raw dmg or healing of the ability")]
		public float affectPotentialMult = 5f;
		[Tooltip("The weighting multiplier for the low health of potential targets in range")]
		public float targetLowHealthMult = 1f;
		[Tooltip("The weighting multiplier for the number of potential targets in range")]
		public float targetCountMult = 1f;
		[Tooltip("Time to move between tiles")]
		public float tileMoveTime = 1f;
		[Tooltip("Delay on tile")]
		public float tileWaitTime = 0.2f;

		[Header("AI - ASTAR")]
		public bool useAstar;
		[HideInInspector]
		public Seeker seeker;
		[HideInInspector]
		public Path path;
		[HideInInspector]
		public Path initPath;
		[HideInInspector]
		public Path checkPath;
		[HideInInspector]
		public GraphNode startNode;

		[HideInInspector]
		public BlockManager.TraversalProvider traversalProvider;
		[HideInInspector]
		public BlockManager blockManager;
		[HideInInspector]
		public List <SingleNodeBlocker> obstacles;


		[HideInInspector]
		public List<GraphNode> nearNodes = new List<GraphNode>();
}


/// <summary>
/// The battle's manager: keeps the characters and tiles, shows fly-offs and speech, rolls
/// initiative and ends the battle once a side is gone.
/// </summary>
public class Tabletop_manager : MonoBehaviour {
	public static Tabletop_manager instance;

	public Flowchart flowchart;
	public InterfaceData userInterface;
	public GameplayData gameplay;
	public TutorialData tutorial;

	public List<Tabletop_character> characterInstances = new List<Tabletop_character>();
	public List<Tabletop_character> delaySpawnCharacters = new List<Tabletop_character>();
	public List<Tabletop_tile> tileInstances = new List<Tabletop_tile>();

	[Header("Battle End")]
	public bool continueGameOnLoss;
	public string continueOnLossBlockName;
	public bool endBattleAfterRounds;
	public int endBattleRoundsCount;

	[Header("Initial Turn Skipping")]
	public int druidBoundForTurns;
	public int fighterBoundForTurns;
	public int rangerBoundForTurns;
	public int clericBoundForTurns;
	public int rogueBoundForTurns;
	public int barbarianBoundForTurns;
	public int bardBoundForTurns;

	void Awake() {
			instance = this;
	}

	public void SetInitSkipping() {
			for(int i=0; i<characterInstances.Count; i++) {
					switch(characterInstances[i].character) {
						case CharacterSelection.PlayerDruid: characterInstances[i].skipTurnsCounter = druidBoundForTurns; break;
						case CharacterSelection.PlayerFighter: characterInstances[i].skipTurnsCounter = fighterBoundForTurns; break;
						case CharacterSelection.PlayerRanger: characterInstances[i].skipTurnsCounter = rangerBoundForTurns; break;
						case CharacterSelection.FriendCleric: characterInstances[i].skipTurnsCounter = clericBoundForTurns; break;
						case CharacterSelection.FriendRogue: characterInstances[i].skipTurnsCounter = rogueBoundForTurns; break;
						case CharacterSelection.FriendBarbarian: characterInstances[i].skipTurnsCounter = barbarianBoundForTurns; break;
						case CharacterSelection.FriendBard: characterInstances[i].skipTurnsCounter = bardBoundForTurns; break;
					}
			}
	}

	public void SpawnFlyoff(Vector3 _position, string _text, Color _colour) {
			// Reuses a hidden fly-off from the pool, or adds a new one to it.
			TMPro.TextMeshPro flyoff = null;
			for(int i=0; i<gameplay.flyOffsPool.Count; i++) {
					if(!gameplay.flyOffsPool[i].gameObject.activeSelf) {
							flyoff = gameplay.flyOffsPool[i];
							break;
					}
			}
			if(flyoff == null) {
					flyoff = Instantiate(gameplay.flyOffSource).GetComponent<TMPro.TextMeshPro>();
					gameplay.flyOffsPool.Add(flyoff);
			}
			flyoff.transform.position = _position;
			flyoff.text = _text;
			flyoff.color = _colour;
			flyoff.gameObject.SetActive(true);
			StartCoroutine(HideAfter(flyoff.gameObject, gameplay.flyoffDisplayDuration));
	}

	IEnumerator HideAfter(GameObject _target, float _delay) {
			yield return new WaitForSeconds(_delay);
			_target.SetActive(false);
	}

	/// <summary>
	/// Sets the flowchart boolean named after the character, e.g. FoeGoblinDamaged or
	/// FoeGoblinDefeated.
	/// </summary>
	public void SetFlowchartCharDamaged(CharacterSelection _character, bool _defeated) {
			flowchart.SetBooleanVariable(_character.ToString() + (_defeated ? "Defeated" : "Damaged"), true);
	}

	public void RemoveCharacterFromUi(int _charObjID) {
			for(int i=0; i<userInterface.turnOrderDisplays.Count; i++) {
					if(userInterface.turnOrderDisplays[i].charObjID == _charObjID) {
							Destroy(userInterface.turnOrderDisplays[i].parentButton.gameObject);
							userInterface.turnOrderDisplays.RemoveAt(i);
							return;
					}
			}
	}

	/// <summary>
	/// No foe left is a win; no player left with gameOverOnPlayerDeath, no friend left with
	/// gameOverOnAlliesDead, or no player and no friend left, is a loss. A loss with
	/// continueGameOnLoss runs its block instead of the game over.
	/// </summary>
	public void CheckCharactersList() {
			bool playerLeft = false, friendLeft = false, foeLeft = false;
			for(int i=0; i<characterInstances.Count; i++) {
					if(characterInstances[i].characterType == CharacterSide.Player) playerLeft = true;
					else if(characterInstances[i].characterType == CharacterSide.Friend) friendLeft = true;
					else foeLeft = true;
			}

			if(!foeLeft) {
					userInterface.gameOverParent.SetActive(true);
					userInterface.gameOverDescription.text = "Victory";
			} else if((!playerLeft && gameplay.gameOverOnPlayerDeath) || (!friendLeft && gameplay.gameOverOnAlliesDead) || (!playerLeft && !friendLeft)) {
					if(continueGameOnLoss) {
							flowchart.ExecuteBlock(continueOnLossBlockName);
					} else {
							userInterface.gameOverParent.SetActive(true);
							userInterface.gameOverDescription.text = "Defeat";
					}
			}
	}

	public void SpeechCallout(CharacterSelection _character, string _words) {
			for(int i=0; i<userInterface.turnOrderDisplays.Count; i++) {
					if(userInterface.turnOrderDisplays[i].character == _character) {
							userInterface.turnOrderDisplays[i].speechTmPro.text = _words;
							userInterface.turnOrderDisplays[i].speechImage.gameObject.SetActive(true);
							// A new line restarts the hide, so an earlier line's hide does not cut it short.
							if(userInterface.turnOrderDisplays[i].speechHide != null) StopCoroutine(userInterface.turnOrderDisplays[i].speechHide);
							userInterface.turnOrderDisplays[i].speechHide = StartCoroutine(HideAfter(userInterface.turnOrderDisplays[i].speechImage.gameObject, userInterface.speechDisplayTime));
							return;
					}
			}
	}

	/// <summary>
	/// Rolls a d20 for the next character other than the player that has not rolled yet.
	/// </summary>
	public void RollNextOtherCharacter() {
			for(int i=0; i<characterInstances.Count; i++) {
					if(characterInstances[i] != gameplay.playerCharacter && characterInstances[i].initiativeRoll == 0) {
							characterInstances[i].initiativeRoll = UnityEngine.Random.Range(1, 21);
							userInterface.rollInitiativeText.text = string.Format("{0}: {1}", characterInstances[i].characterName, characterInstances[i].initiativeRoll);
							return;
					}
			}
	}
}

}
