/*
 * Command that passes its two flags to the game manager to show or hide the PC and mobile
 * messaging displays, then continues.
 */
using UnityEngine;

namespace Fungus
{
	[CommandInfo("TORBEVIA Custom",
				 "Show Msg Display",
				 "Use this command to toggle PC & Mobile messaging displays")]
	[AddComponentMenu("")]
	public class tabletop_showmsgdisplay : Command
	{
		[SerializeField] protected bool pcActive;
		[SerializeField] protected bool mobileActive;

		//--------------------------------------------------//

		public override void OnEnter()
		{
			// Both flags go in one call, so each run sets both displays; a missing manager skips
			// the call but not Continue.
			if(tabletop.GameManager_Script.instance != null)
				tabletop.GameManager_Script.instance.ToggleMessagingDisplays(pcActive, mobileActive);
			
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
			return string.Format("Set PC Active: {0} Set Mobile Active: {1}", pcActive, mobileActive);
		}
	}
}
