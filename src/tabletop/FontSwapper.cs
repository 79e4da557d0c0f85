using UnityEngine;

namespace tabletop
{
    /// <summary>
    /// Swaps the font of a text by the kind of text it is; FontKey names those kinds.
    /// </summary>
    public class FontSwapper : MonoBehaviour
    {
        public enum FontKey
        {
        }
    }
}
