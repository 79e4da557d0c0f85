using UnityEngine;
using Fungus;
using System;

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

}
