/*
 * Design-note command with no runtime effect: entering it continues at once, and its summary shows
 * the note text, prefixed with the commenter's name when one is set.
 */
using UnityEngine;

namespace Fungus
{
	[CommandInfo("", 
				 "Comment", 
				 "Use comments to record design notes and reminders about your game.")]
	[AddComponentMenu("")]
	public class Comment : Command 
	{
		[Tooltip("Name of Commenter")]
		[SerializeField] protected string commenterName = "";
		
		[Tooltip("Text to display for this comment")]
		[TextArea(2,4)]
		[SerializeField] protected string commentText = "";
		
		//--------------------------------------------------//
		
		public override void OnEnter()
		{
			Continue();
		}

		//--------------------------------------------------//

		public override string GetSummary()
		{
			// Only an exactly empty name drops the prefix; a null name is not equal to "" and
			// yields ": " followed by the text.
			if(commenterName != "")		return (commenterName + ": " + commentText);
			else						return commentText;
		}
		
		//--------------------------------------------------//
		
		public override Color GetButtonColor()
		{
			return new Color32(220, 220, 220, 255);
		}
	}
}
