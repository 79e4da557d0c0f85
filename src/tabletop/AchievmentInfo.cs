/*
 * Serializable record pairing an achievement name with an integer id.
 */
using System;

namespace tabletop
{
    [Serializable]
    public class AchievmentInfo
    {
        public string name;
        public int id;
    }
}
