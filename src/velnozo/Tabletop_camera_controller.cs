/*
 * Holds tuning values for camera zoom and the battle camera's bounds. Each of the two serializable
 * classes gives three zoom stops with a speed multiplier per stop, kept to 0–10 in the inspector.
 * One class uses orthographic sizes, and the other uses negative values that grow more negative
 * toward stop C. Tabletop_camera registers itself as a static instance in Awake.
 */
using System;
using UnityEngine;

namespace velnozo
{
    [Serializable] public class ZoomOrthoData{
        [SerializeField]
        public float zoomSizeLevelA = 1f;
        [Range(0, 10)]
        public float speedMultZoomA = 1f;
        [SerializeField]
        public float zoomSizeLevelB = 2f;
        [Range(0, 10)]
        public float speedMultZoomB = 1.5F;
        [SerializeField]
        public float zoomSizeLevelC = 4f;
        [Range(0, 10)]
        public float speedMultZoomC = 2f;
    }

    [Serializable] public class ZoomPerspData{
        [SerializeField]
        public float zoomLevelA = -2.1345f;
        [Range(0, 10)]
        public float speedMultZoomA = 1f;
        [SerializeField]
        public float  zoomLevelB = -5f;
        [Range(0, 10)]
        public float speedMultZoomB = 1.5F;
        [SerializeField]
        public float zoomLevelC = -10;
        [Range(0, 10)]
        public float speedMultZoomC = 2f;
    }

    /// <summary>
    /// The battle camera's limits on X and Z, which a level's overrides can replace.
    /// </summary>
    public class Tabletop_camera : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake and not cleared here; it is null until an instance has awoken, and the
        /// last one to run Awake replaces any earlier one.
        /// </summary>
        public static Tabletop_camera instance;

        public int limitMinX;
        public int limitMaxX;
        public int limitMinZ;
        public int limitMaxZ;

        void Awake()
        {
            instance = this;
        }
    }
}
