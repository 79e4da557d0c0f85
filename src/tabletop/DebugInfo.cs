/*
 * Serializable bundle of debug UI references: a canvas, three text fields, a KeyCode and a
 * screenshot supersample factor defaulting to 1.
 */
using System;
using TMPro;
using UnityEngine;

namespace tabletop
{
    [Serializable]
    public class DebugInfo
    {
        public Canvas canvas;
        public TextMeshProUGUI resultsText;
        public TextMeshProUGUI discordTitleText;
        public TextMeshProUGUI steamTitleText;
        public KeyCode showDebugsKey;
        public int screenshotSuperSample = 1;
    }
}
