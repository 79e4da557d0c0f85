/*
 * Flow command that ends the nearest enclosing While loop. It searches backwards for the closest
 * While, then forwards for the End at that While's indent level, and resumes just after that End;
 * with no While above it, it simply continues.
 */
using UnityEngine;

namespace Fungus
{
	[CommandInfo("Flow",
	             "Break",
	             "Force a loop to terminate immediately.")]
	[AddComponentMenu("")]
	public class Break : Command
	{

		public override void OnEnter ()
		{
			int whileCommandIndex = -1;
			int whileIndentLevel = -1;
			for (int i = CommandIndex - 1; i >= 0; --i)
			{
				var command = ParentBlock.CommandList[i];
				While whileCommmand = command as While;
				if (whileCommmand != null)
				{
					whileCommandIndex = i;
					whileIndentLevel = whileCommmand.IndentLevel;
					break;
				}
			}

			if (whileCommandIndex == -1)
			{
				Continue();
				return;
			}

			for (int i = whileCommandIndex + 1; i < ParentBlock.CommandList.Count; ++i)
			{
				End end = ParentBlock.CommandList [i] as End;
				if (end != null && end.IndentLevel == whileIndentLevel)
				{
					// Jump only if this Break lies between the While and its End; e.g. While at 3,
					// Break at 5, End at 8 resumes at 9.
					if (whileCommandIndex < CommandIndex &&
					    CommandIndex < end.CommandIndex)
					{
						Continue (end.CommandIndex + 1);
						return;
					}
					break;
				}
			}

			Continue ();
		}

		public override Color GetButtonColor ()
		{
			return new Color32(253, 253, 150, 255);
		}

	}

}
