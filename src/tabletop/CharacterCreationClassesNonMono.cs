/*
 * Serializable data containers for character creation, with no logic of their own. Unity
 * serializes the public fields of [Serializable] classes, so they can be filled in the inspector
 * wherever a component field holds one of them. CharacterCreationInfo gathers the UI and sprite
 * references and nests a CcShaderBasedInfo, which in turn holds arrays of CcsElement entries.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace tabletop
{
    /// <summary>
    /// The 1920 by 1080 initializers are only defaults; a value saved in the inspector replaces
    /// them when the object is deserialized.
    /// </summary>
    [Serializable]    
    public class ScreenshotInfo
    {
        public int resWidth = 1920;
        public int resHeight = 1080;
    }

    [Serializable]    
    public class CharacterCreationInfo
    {
        [Header("General")]
        public GameObject characterCreationParent;
        public InputField characterNameIF;
        public InputField avatarNameIF;
        /// <summary>
        /// HideInInspector hides the field from the inspector but does not stop Unity from
        /// serializing it.
        /// </summary>
        [HideInInspector]
        public string avatarName;

        [Header("Starting Sprites - Main")]
        public RawImage mainPoseRawImage;
        public RawImage mainHairRawImage;

        [Header("Starting Sprites - Tabletop")]
        public RawImage avatarImage;
        public RawImage avatarExpressionImage;

        /// <summary>
        /// Each of the three sets (druid, fighter, ranger) keeps the same five fields: two
        /// textures, two sprites and a position.
        /// </summary>
        public Texture2D druidTex;
        public Texture2D druidExpressionTex;
        public Sprite druidSprite;
        public Sprite druidExpressionSprite;
        public Vector2 druidPos;

        public Texture2D fighterTex;
        public Texture2D fighterExpressionTex;
        public Sprite fighterSprite;
        public Sprite fighterExpressionSprite;
        public Vector2 fighterPos;

        public Texture2D rangerTex;
        public Texture2D rangerExpressionTex;
        public Sprite rangerSprite;
        public Sprite rangerExpressionSprite;
        public Vector2 rangerPos;

        [Header("Main/IRL")]
        public Image[] hairColourButtons;
        /// <summary>
        /// Each visible button array is followed by a hidden array with a matching name, which
        /// keeps the selection images out of the inspector.
        /// </summary>
        [HideInInspector]
        public Image[] hairSelectImages;
        public Image[] eyeColourButtons;
        [HideInInspector]
        public Image[] eyeSelectImages;
        public Image[] skinToneButtons;
        [HideInInspector]
        public Image[] skinToneSelectImages;
        public Image[] msgIconButtons;
        [HideInInspector]
        public Image[] msgIconSelectImages;
        public Image[] bodyTypeButtons;
        [HideInInspector]
        public Image[] bodySelectImages;
        public Image[] clothingButtons;
        [HideInInspector]
        public Image[] clothingSelectImages;
        public Image[] hairStyleButtons;
        [HideInInspector]
        public Image[] hairStyleSelectImages;

        [Header("Tabletop/IGL")]
        public Image[] hairTtColourButtons;
        [HideInInspector]
        public Image[] hairTtSelectImages;
        public Image[] eyeTtColourButtons;
        [HideInInspector]
        public Image[] eyeTtSelectImages;
        public Image[] skinTtToneButtons;
        [HideInInspector]
        public Image[] skinTtToneSelectImages;

        [Header("Misc")]
        public GameObject warningParent;
        public TextMeshProUGUI warningText;
        [HideInInspector]
        public string warningString;
        public TextMeshProUGUI gameCharStatsText;
        public TextMeshProUGUI gameCharBackstoryText;

        /// <summary>
        /// Nesting this serializable class makes its fields appear as a foldout group under this
        /// header.
        /// </summary>
        [Header("Shader Based Customisation")]
        public CcShaderBasedInfo shaderBased;
    }

    /// <summary>
    /// Keeps two parallel setups, main and tabletop, each with its own element array, materials and
    /// pair of integer IDs; only the main side has a hair material.
    /// </summary>
    [Serializable]    
    public class CcShaderBasedInfo
    {
        public CcsElement[] mainElements;
        public Material mainPoseMat;
        public Material mainExpMat;
        public Material mainHairMat;
        public int mainPoseID;
        public int mainExpID;

        public CcsElement[] tabletopElements;
        public Material tabletopPoseMat;
        public Material tabletopExpMat;
        public int tabletopPoseID;
        public int tabletopExpID;
    }

    /// <summary>
    /// One entry pairs a mask texture with a name, an ID and two index values.
    /// </summary>
    [Serializable]
    public class CcsElement
	{
        public string matchingName;
        public Texture2D mask;
        public int matchingID;
        public int idleCharIndex;
        public int idleExpIndex;
	}
}
