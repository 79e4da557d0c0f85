/*
 * Battle command that asks the tabletop manager to show the given words in a speech bubble for the
 * chosen character, then continues without waiting.
 */
using UnityEngine;

namespace Fungus
{
	[CommandInfo("TORBEVIA Custom",
				 "Battle - Speech Bubble",
				 "Say a line using a speech bubble - for tabletop battles only")]
	[AddComponentMenu("")]
	public class tabletop_speechbubble : Command
	{
		[SerializeField] protected velnozo.CharacterSelection character;
		[TextArea(5,10)][SerializeField] protected string words;
		
		//--------------------------------------------------//

		public override void OnEnter()
		{
			// Without a tabletop manager instance, nothing is shown, but the flow still continues.
			if(velnozo.Tabletop_manager.instance != null)
				velnozo.Tabletop_manager.instance.SpeechCallout(character, words);

			Continue();
		}

		//--------------------------------------------------//
		
		public override Color GetButtonColor()
		{
			return new Color32(184, 210, 235, 255);
		}
		
		//--------------------------------------------------//
		
		public override string GetSummary()
		{
			return string.Format("{0}: '{1}'", character.ToString(), words);
		}
	}
}
