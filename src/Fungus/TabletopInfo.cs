/*
 * Serializable containers for scene references used to place 2D characters: source objects for
 * image-based and protag characters, anchor transforms, and image groups for pose and expression,
 * with hair added for protag characters.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Fungus
{
    [System.Serializable]
    public class TabletopInfo
    {
        [Tooltip("Source for a RawImage based 2D character")]
        public GameObject imageSource;
        [Tooltip("Source for a Protag Extended Customisation 2D character")]
        public GameObject protagSource;
        /// <summary>
        /// Hidden from the Inspector, so it is set somewhere other than there.
        /// </summary>
        [HideInInspector] public PositionsImageInfo imageCharacters;

        /// <summary>
        /// Anchors run from offscreen left to offscreen right.
        /// </summary>
        public RectTransform offscreenLeft;
        public RectTransform leftPos;
        public RectTransform middlePos;
        public RectTransform rightPos;
        public RectTransform offscreenRight;

        public TextMeshProUGUI debugActiveBlock;
    }

    [System.Serializable]
    public class PositionsImageInfo
    {
        public Image poseImage;
        public Image expressionImage;
    }

    [System.Serializable]
    public class PositionsProtagInfo
    {
        public RawImage poseImage;
        public RawImage expressionImage;
        public RawImage hairImage;
    }

}
