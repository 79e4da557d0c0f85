/*
 * Dice-roll command whose only runtime effect is timing. It either continues at once or, when
 * waitForRoll is set, starts a coroutine that waits waitTime seconds before continuing. Roll type,
 * tint and preset outcome only feed the summary text.
 */
using System.Collections;
using UnityEngine;

namespace Fungus
{
	[CommandInfo("TORBEVIA Custom",
				 "Dice Rolls",
				 "Roll a physics dice for random result or a pre-determined roll within a range. - DISUSED")]
	[AddComponentMenu("")]
	public class tabletop_rolldice : Command
	{
		public enum RollType { Physics, PreDetermined }
		public enum preRoll { VeryBad, Bad, Good, VeryGood }
		
		[SerializeField] protected tabletop.DiceTintType diceColour = tabletop.DiceTintType.None;
		[SerializeField] protected RollType 	rollType;			// physics or scripted
		[SerializeField] protected bool			waitForRoll;
		[SerializeField] protected preRoll 		preRollType;
		
		/// <summary>
		/// Nothing here changes this from 0, so the coroutine waits zero seconds.
		/// </summary>
		private float waitTime = 0f;

		public override void OnEnter()
		{
			if(waitForRoll)
				StartCoroutine(RollWaitRoutine());
			else
				Continue();
		}
		
		//--------------------------------------------------//

		private IEnumerator RollWaitRoutine()
		{
			yield return new WaitForSeconds(waitTime);
			Continue();
		}
		
		//--------------------------------------------------//
		
		public override Color GetButtonColor()
		{
			return new Color32(253, 253, 150, 255);
		}
		
		//--------------------------------------------------//
		
		public override string GetSummary()
		{
			// Physics rolls show no detail; pre-determined rolls name the outcome and tint, e.g.
			// "Pre-Determined Good Roll Tint None".
			if(rollType == RollType.Physics)
				return string.Format("Physics Roll");
			else
				return string.Format("Pre-Determined {0} Roll Tint {1}", preRollType.ToString(), diceColour.ToString());
		}
	}
}
