/*
 * Command that starts or stops message logging on the game manager singleton, then continues. When
 * enabled it starts logging for the chosen sender thread; when disabled it stops logging without
 * naming a thread.
 */
using UnityEngine;

namespace Fungus
{
	[CommandInfo("TORBEVIA Custom",
				 "Set Msg Logging",
				 "Use this command to toggle recording messages for PC & Mobile messaging displays")]
	[AddComponentMenu("")]
	public class tabletop_setlogging : Command
	{
		[SerializeField] protected bool loggingActive;
		[SerializeField] protected tabletop.MsgSenderID threadID;
		
		//--------------------------------------------------//

		public override void OnEnter()
		{
			// With no game manager instance, logging is left alone, but the command still
			// continues, so the flow does not stall.
			if(tabletop.GameManager_Script.instance != null)
			{
				if(loggingActive)
					tabletop.GameManager_Script.instance.StartLoggingThread(threadID);
				else
					tabletop.GameManager_Script.instance.StopLoggingThread();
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
			if(loggingActive)
				return string.Format("Logging Active, " + threadID.ToString() + " Thread");
			else
				return string.Format("Logging Inactive");
		}
	}
}
