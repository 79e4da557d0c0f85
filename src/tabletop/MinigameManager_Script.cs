using UnityEngine;

namespace tabletop
{
    /// <summary>
    /// Runs the minigame scenes; each Minigame is loaded as the scene of the same name.
    /// </summary>
    public class MinigameManager_Script : MonoBehaviour
    {
        public enum Minigame
        {
            SoccerWave
        }
    }
}
