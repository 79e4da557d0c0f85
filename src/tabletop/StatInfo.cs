/*
 * Serializable pair of a stat name and its integer value.
 */
using System;

namespace tabletop
{
    [Serializable]
    public class StatInfo
    {
        public string name;
        public int value;
    }
}
