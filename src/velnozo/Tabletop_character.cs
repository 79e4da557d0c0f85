using UnityEngine;

using System.Collections;
using System.Collections.Generic;
using TMPro;
using Fungus;

namespace velnozo {

/// <summary>
/// A board piece that registers itself with Tabletop_manager while enabled, takes cover-reduced
/// damage and leaves a gravestone when health reaches zero.
/// </summary>
public class Tabletop_character : MonoBehaviour {
	[Header("Character")]
	public string characterName;
	public CharacterSide characterType;
	public CharacterSelection character;
	[Header("Stats")]
	public int movementDist = 2;
	public int movementDistTemp;
	public int movementDistAvailable = 2;
	public float healthPoints = 2;
	/// <summary>
	/// Kept as double so the two-decimal damage from TakeDamage subtracts without float drift;
	/// LevelOverrides may start it below healthPoints.
	/// </summary>
	public double healthPointsCurrent = 2;
	public float healthPointsTemp;
	public float damageMultTemp = 1;
	public int defence;
	public int power;

	[Header("Gameplay")]
	public int initiativeRoll;
	public int turnsPlayed;
	public int skipTurnsCounter;
	public int spawnDelayCounter;

	public int onTileIndex;
	[HideInInspector]
	public bool moveInProgress;
	public List<AbilityData> abilityEffects;

	public TextMeshPro characterNameText;
	public MeshRenderer healthBarMesh;

	private MaterialPropertyBlock matPropBlock;
	private int healthTexID;
	[HideInInspector]
	public Pathfinding.SingleNodeBlocker nodeBlocker;

	void Start () {
			if(characterNameText != null) {
				characterNameText.text = characterName;
			}

			nodeBlocker =  GetComponent<Pathfinding.SingleNodeBlocker>();
			nodeBlocker.BlockAtCurrentPosition();

			if(healthBarMesh != null) {
				matPropBlock = new MaterialPropertyBlock();
				healthTexID = Shader.PropertyToID("_MainTex");
			}

			//default display state
			ToggleDisplayName(false);
	}

	/// <summary>
	/// OnEnable can run before the manager's Awake, so registration falls back to polling until the
	/// instance exists; the Contains check stops double entries when a character is re-enabled.
	/// </summary>
	void OnEnable() {
			//register character with manager
			if(Tabletop_manager.instance != null) {
					if(!Tabletop_manager.instance.characterInstances.Contains(this)) {
							Tabletop_manager.instance.characterInstances.Add(this);
					}

					if(!Tabletop_manager.instance.userInterface.alwaysShow3dNames) {
						ToggleDisplayName(false);
					}
					if(!Tabletop_manager.instance.userInterface.alwaysShowHealthbars) {
						ToggleHealthBar(false);
					}
			} else {
					StartCoroutine(AddToListDelay());
			}
	}

	/// <summary>
	/// Polls every 0.1 s with no limit, so it waits as long as no manager appears.
	/// </summary>
	IEnumerator AddToListDelay() {
			while(Tabletop_manager.instance == null) {
					yield return new WaitForSeconds(0.1f);
			}
			if(!Tabletop_manager.instance.characterInstances.Contains(this)) {
					Tabletop_manager.instance.characterInstances.Add(this);
			}
			if(!Tabletop_manager.instance.userInterface.alwaysShow3dNames) {
				ToggleDisplayName(false);
			}
			if(!Tabletop_manager.instance.userInterface.alwaysShowHealthbars) {
				ToggleHealthBar(false);
			}
	}

	void OnDisable() {
			//unregister character with manager
			if(Tabletop_manager.instance.characterInstances.Contains(this)) {
					Tabletop_manager.instance.characterInstances.Remove(this);
			}
	}

	/// <summary>
	/// Cover scales damage before rounding, e.g. 3 damage on partial cover at 0.25 reduction
	/// becomes 3 * 0.75 = 2.25; full cover at 0.5 gives 1.5.
	/// </summary>
	public void TakeDamage(float _damageAmount) {

			//handle cover
			if (Tabletop_manager.instance.tileInstances[onTileIndex].tileCoverType == TileCoverType.Partial) {
					_damageAmount = _damageAmount * (1-Tabletop_manager.instance.gameplay.coverPartialDmgReduction); }
			else if (Tabletop_manager.instance.tileInstances[onTileIndex].tileCoverType == TileCoverType.Full) {
					_damageAmount = _damageAmount * (1-Tabletop_manager.instance.gameplay.coverFullDmgReduction); }

			// Rounds to two decimals so the flyoff text and the health subtraction show and use
			// the same value.
			double roundedDmg = System.Math.Round(_damageAmount, 2);
			_damageAmount = (float)roundedDmg;

			healthPointsCurrent -= roundedDmg;
			RefreshDisplayName();


			Tabletop_manager.instance.SpawnFlyoff(transform.position+Vector3.up*2, string.Format("-{0} HP", roundedDmg), Color.red);
			Tabletop_manager.instance.SetFlowchartCharDamaged(character, false);

			// Zero counts as defeated, so exact lethal damage also triggers Death.
			if (healthPointsCurrent <= 0) {
					Death();
			}
	}

	/// <summary>
	/// The tile is cleared and the manager's list rechecked after SetActive(false), so OnDisable
	/// has already removed this character before CheckCharactersList runs.
	/// </summary>
	void Death() {
			Tabletop_manager.instance.SpawnFlyoff(transform.position+Vector3.up*3, string.Format("Defeated {0}", characterName), Color.red);
			Vector3 gravestonePos = transform.position;
			// Sets the gravestone just below the board surface height regardless of the
			// character's own height.
			gravestonePos.y = -0.02f;
			Instantiate(Tabletop_manager.instance.gameplay.gravestonePrefab, gravestonePos, Tabletop_manager.instance.gameplay.gravestonePrefab.transform.rotation);

			//update UI
			Tabletop_manager.instance.RemoveCharacterFromUi(GetInstanceID());
			//disable tracker (object)
			gameObject.SetActive(false);

			Tabletop_manager.instance.tileInstances[onTileIndex].occupationState = TileOccupationType.Empty;
			Tabletop_manager.instance.tileInstances[onTileIndex].characterOnTile = null;
			Tabletop_manager.instance.CheckCharactersList();

			Tabletop_manager.instance.SetFlowchartCharDamaged(character, true);
			if(Tabletop_manager.instance.gameplay.useAstar) {
				// Without unblocking, the A* node would stay blocked after the object is destroyed
				// and paths would route around an empty tile.
				nodeBlocker.Unblock();
			}
			Destroy(gameObject);
	}


	public void RefreshDisplayName() {
			if(characterNameText != null) {
				characterNameText.text = characterName;
			}
	}

	/// <summary>
	/// No null check here, unlike RefreshDisplayName, so characterNameText must be assigned.
	/// </summary>
	public void ToggleDisplayName(bool _showDisplayName) {
			characterNameText.gameObject.SetActive(_showDisplayName);
	}

	public void ToggleHealthBar(bool _showHealthBar) {
			healthBarMesh.gameObject.SetActive(_showHealthBar);
	}

	public void SetHealthBar(Texture2D _healthBarTex) {
			if(healthBarMesh != null) {
				matPropBlock.SetTexture(healthTexID, _healthBarTex);
				healthBarMesh.SetPropertyBlock(matPropBlock);
			}
	}

}
}
