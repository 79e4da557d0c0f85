/*
 * Gives the attached Selectable UI focus whenever this object is enabled; Awake caches the
 * component once, and OnEnable then selects it unless the last-used input was keyboard.
 */
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine;
using Fungus;

namespace Fungus
{
    [RequireComponent(typeof(Selectable))]
    public class SelectOnEnable : MonoBehaviour
    {
        [SerializeField] protected bool ignoreControlType = true;

        protected Selectable selectable;

        protected void Awake()
        {
            selectable = GetComponent<Selectable>();
        }

        protected void OnEnable()
        {
            // The control type is checked only when the persisted store exists and
            // ignoreControlType is true; then a keyboard last-used input skips selection, and
            // every other case selects.
            if (
                tabletop.PersistDataStore.instance != null &&
                ignoreControlType)
            {
                if (tabletop.PersistDataStore.instance.controlType != eInputLastUsed.keyboard)
                {
                    selectable.Select();
                }
            }
            else
            {
                selectable.Select();
            }
        }
    }
}
