// Stand-in for Unity's UI package (UnityEngine.UI and UnityEngine.EventSystems) and for TextMesh
// Pro (TMPro): the components keep the values the scripts set; drawing belongs to the renderer,
// which is not rebuilt.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; internal set; }

        public GameObject currentSelectedGameObject { get; private set; }

        public void SetSelectedGameObject(GameObject _selected) { currentSelectedGameObject = _selected; }

        void OnEnable() { current = this; }
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;

        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class GraphicRaycaster : MonoBehaviour { }

    public class Selectable : MonoBehaviour
    {
        public void Select()
        {
            if (EventSystems.EventSystem.current != null) EventSystems.EventSystem.current.SetSelectedGameObject(gameObject);
        }
    }

    public class Button : Selectable { }

    public class Toggle : Selectable { }

    public class Slider : Selectable { }

    public class InputField : Selectable
    {
        public string text = "";
    }

    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public string text;
        }

        public int value;
        public List<OptionData> options = new List<OptionData>();
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.UI.Graphic
    {
        public string text = "";
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TextMeshPro : TMP_Text { }

    public class TMP_Dropdown : UnityEngine.UI.Selectable { }

    public class TMP_FontAsset : UnityEngine.ScriptableObject { }
}
