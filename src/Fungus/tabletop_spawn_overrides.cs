/*
 * Command that records battle spawn overrides in the persistent data store. Each enabled run
 * builds one SpawningSetElement from the public fields and appends it, so several runs in a row
 * add one override each. A disabled run turns the store's flag off and empties the list.
 */
using UnityEngine;

namespace Fungus
{
	[CommandInfo("TORBEVIA Custom",
				 "Battle Spawn Overrides",
				 "Use this command to control battle spawn overrides")]
	[AddComponentMenu("")]
	public class tabletop_spawn_overrides : Command
	{
		[SerializeField] protected bool enableSpawnOverrides;
			
		[Space(10)]
		public velnozo.CharacterSelection characterSelection;
		[Range(0f, 1f)] public float startHitPoints = 1f;
		[Tooltip("Removes the character from the battles (by destroying the gameobject)")]
		public BooleanData disable;
		[Tooltip("Disables and Spawns the character after a set number of turns")]
		public BooleanData spawnAfterDelay;
		public int turnDelay = 0;
		
		//--------------------------------------------------//

		public override void OnEnter()
		{
			if(tabletop.PersistDataStore.instance != null)
			{
				// The store's flag is set on every run, before either branch.
				tabletop.PersistDataStore.instance.setSpawnOverrides = enableSpawnOverrides;
				
				if(enableSpawnOverrides)
				{
					tabletop.SpawningSetElement element = new tabletop.SpawningSetElement();
					
					element.characterSelection 	= characterSelection;
					// The casts read each BooleanData's value now, so a referenced variable is
					// captured as it stands when this command runs.
					element.disable 			= (bool)disable;
					element.spawnAfterDelay 	= (bool)spawnAfterDelay;
					element.startHitPoints 		= startHitPoints;
					element.turnDelay			= turnDelay;
					
					tabletop.PersistDataStore.instance.spawnOverrides.Add(element);
				}
				else
				{
					tabletop.PersistDataStore.instance.spawnOverrides.Clear();
				}
			}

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
			if(enableSpawnOverrides)
			{
				// Delay wins over disable, and a spawnAfterDelay bound to a variable counts even
				// while that variable is false. HP shows as a whole percent, e.g. 0.755 gives 75%.
				if((bool)spawnAfterDelay || spawnAfterDelay.booleanRef != null)
					return string.Format("Set {0} {1} Turn Spawn Delay", characterSelection.ToString(), turnDelay);
				else if((bool)disable)
					return string.Format("Set {0} Disabled", characterSelection.ToString());
				else
					return string.Format("Set {0} HP: {1}%", characterSelection.ToString(), (int)(startHitPoints * 100));
			}
			else
				return string.Format("Clear Overrides");
		}
	}
}
