/*
 * Narrative command that removes the current options from the assigned MenuDialog and then moves
 * on to the next command.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Fungus
{
    [CommandInfo("Narrative",
                 "Clear Menu",
                 "Clears the options from a menu dialogue")]
    public class ClearMenu : Command
    {
        [Tooltip("Menu Dialog to clear the options on")]
        [SerializeField]
        protected MenuDialog menuDialog;

        public override void OnEnter()
        {			
            // With no dialog assigned, the command only continues, and the summary reports an
            // error instead of the dialog's name.
            if (menuDialog != null)
            {
                menuDialog.Clear();
            }

            Continue();
        }

        public override string GetSummary()
        {
            if (menuDialog == null)
            {
                return "Error: No menu dialog object selected";
            }

            return menuDialog.name;
        }

        public override Color GetButtonColor()
        {
            return new Color32(184, 210, 235, 255);
        }
    }
}
