/*
 * Resizes and moves this RectTransform into a frame around another RectTransform, widening it by
 * borderWidth on every side, and can park it offscreen.
 */
using UnityEngine;

namespace tabletop
{
    public class UI_Highlighter : MonoBehaviour
    {
        [SerializeField] private float borderWidth = 10;

        private RectTransform rectTransform;
        private Vector2 size;
        private Vector2 startPos;

        private void Start()
        {
            rectTransform = GetComponent<RectTransform>();
            startPos = rectTransform.anchoredPosition;
        }

        public void Highlight(RectTransform _rectToHighlight)
        {
            // Lazy setup for when Highlight is called before Start has run.
            if (rectTransform == null)
            {
                rectTransform = GetComponent<RectTransform>();
                startPos = rectTransform.position;
            }

            if (_rectToHighlight == null)
            {
                Debug.LogError(string.Format("UI_Highlighter: No highlight rect assigned"));
                return;
            }

            size = _rectToHighlight.sizeDelta;
            // Each dimension grows by twice the border: a 100x40 target with border 10 gives
            // 120x60.
            size.x += (borderWidth * 2);
            size.y += (borderWidth * 2);

            rectTransform.sizeDelta = size;
            // Uses the world-space position, so the target may sit under a different parent.
            rectTransform.position = _rectToHighlight.position;
        }

        public void HideOffscreen()
        {
            // startPos is overwritten here, so the position recorded in Start is not kept after
            // hiding.
            startPos.x = 2000;
            startPos.y = -2000;
            rectTransform.anchoredPosition = startPos;
            rectTransform.sizeDelta = new Vector2(10, 10);
        }
    }
}
