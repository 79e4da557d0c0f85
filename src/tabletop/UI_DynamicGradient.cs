/*
 * Animates the colours of a UI gradient on the same GameObject by stepping through a palette at a
 * fixed interval. On enable it looks up a two-colour UIGradient and a four-corner
 * UICornersGradient, seeds each found component from gradientColours, and starts one coroutine for
 * each. Each coroutine advances its palette indices with wraparound, starts LeanTween tweens from
 * the current colours to the next palette entries, then waits transitionTime before the next step.
 * Disabling the component stops the loops, and enabling it again restarts them.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace tabletop
{
    public class UI_DynamicGradient : MonoBehaviour
    {
        /// <summary>
        /// Seconds per colour step. The tween length and the coroutine wait both use it, so each
        /// tween ends as the next begins.
        /// </summary>
        public float transitionTime = 5.0f;

        private UIGradient menuGradient;
        private UICornersGradient cornersGradient;
        /// <summary>
        /// Palette that is cycled through. The corner gradient reads indices 0 to 3, so it needs at
        /// least four entries; the two-colour gradient needs at least three for the default top
        /// index of 2.
        /// </summary>
        public Color[] gradientColours;
        /// <summary>
        /// Top and bottom advance together, so they keep a fixed offset: with a four-colour palette
        /// they go (2,0) -&gt; (3,1) -&gt; (0,2) -&gt; (1,3).
        /// </summary>
        [HideInInspector] public int topColourIndex = 2;
        [HideInInspector] public int bottomColourIndex = 0;
        /// <summary>
        /// Corners start one palette entry apart going clockwise; since all four advance together,
        /// each corner takes the colour its clockwise neighbour had, e.g. top left moves from entry
        /// 0 to entry 1, which top right just showed.
        /// </summary>
        private int tlIndex = 0;
        private int trIndex = 1;
        private int brIndex = 2;
        private int blIndex = 3;

        private void OnEnable()
        {
            // GetComponent returns null when a component is absent, and GradientInit checks each
            // one, so either gradient, both or neither can be present.
            menuGradient = GetComponent<UIGradient>();
            cornersGradient = GetComponent<UICornersGradient>();

            GradientInit();
        }

        private void OnDisable()
        {
            // Disabling only the component does not stop its coroutines in Unity, so without this
            // a later OnEnable would stack a second loop.
            StopAllCoroutines();
        }

        private void GradientInit()
        {
            if (menuGradient != null)
            {
                menuGradient.m_color1 = gradientColours[topColourIndex];
                menuGradient.m_color2 = gradientColours[bottomColourIndex];
                StartCoroutine(GradientCycle());
            }
            if (cornersGradient != null)
            {
                // Corner indices are reset on every enable, unlike topColourIndex and
                // bottomColourIndex, which keep the values they last reached.
                tlIndex = 0;
                trIndex = 1;
                brIndex = 2;
                blIndex = 3;

                cornersGradient.m_topLeftColor = gradientColours[tlIndex];
                cornersGradient.m_topRightColor = gradientColours[trIndex];
                cornersGradient.m_bottomRightColor = gradientColours[brIndex];
                cornersGradient.m_bottomLeftColor = gradientColours[blIndex];

                GetComponent<Image>().color = Color.white;

                StartCoroutine(GradientCornersCycle());
            }
        }

        /// <summary>
        /// Each pass advances both indices, starts two tweens and waits transitionTime before
        /// looping again.
        /// </summary>
        private IEnumerator GradientCycle()
        {
            while (gameObject.activeInHierarchy)
            {
                // Wraparound increment: with four colours, index 3 becomes 0.
                if (topColourIndex < gradientColours.Length - 1)
                {
                    topColourIndex++;
                }
                else
                {
                    topColourIndex = 0;
                }

                if (bottomColourIndex < gradientColours.Length - 1)
                {
                    bottomColourIndex++;
                }
                else
                {
                    bottomColourIndex = 0;
                }


                // Each tween starts from the gradient's current colour rather than the previous
                // palette entry, so a cycle restarted after a disable blends from wherever the
                // colours stopped.
                LeanTween.value(gameObject, menuGradient.m_color2, gradientColours[bottomColourIndex], transitionTime).setOnUpdate((Color val) =>
                {
                    menuGradient.m_color2 = val;
                });

                LeanTween.value(gameObject, menuGradient.m_color1, gradientColours[topColourIndex], transitionTime).setOnUpdate((Color val) =>
                {
                    menuGradient.m_color1 = val;
                });

                yield return new WaitForSeconds(transitionTime);
            }
        }

        /// <summary>
        /// Same pattern as GradientCycle, with four indices that move in step.
        /// </summary>
        private IEnumerator GradientCornersCycle()
        {
            while (gameObject.activeInHierarchy)
            {
                if (tlIndex < gradientColours.Length - 1)
                {
                    tlIndex++;
                }
                else
                {
                    tlIndex = 0;
                }

                if (trIndex < gradientColours.Length - 1)
                {
                    trIndex++;
                }
                else
                {
                    trIndex = 0;
                }

                if (brIndex < gradientColours.Length - 1)
                {
                    brIndex++;
                }
                else
                {
                    brIndex = 0;
                }

                if (blIndex < gradientColours.Length - 1)
                {
                    blIndex++;
                }
                else
                {
                    blIndex = 0;
                }


                LeanTween.value(gameObject, cornersGradient.m_topLeftColor, gradientColours[tlIndex], transitionTime).setOnUpdate((Color val) =>
                {
                    cornersGradient.m_topLeftColor = val;
                });

                LeanTween.value(gameObject, cornersGradient.m_topRightColor, gradientColours[trIndex], transitionTime).setOnUpdate((Color val) =>
                {
                    cornersGradient.m_topRightColor = val;
                });

                LeanTween.value(gameObject, cornersGradient.m_bottomRightColor, gradientColours[brIndex], transitionTime).setOnUpdate((Color val) =>
                {
                    cornersGradient.m_bottomRightColor = val;
                });

                LeanTween.value(gameObject, cornersGradient.m_bottomLeftColor, gradientColours[blIndex], transitionTime).setOnUpdate((Color val) =>
                {
                    cornersGradient.m_bottomLeftColor = val;
                });

                yield return new WaitForSeconds(transitionTime);
            }
        }
    }
}
