// Stand-in for the A* Pathfinding Project: the types the battle scripts name, and a node blocker
// that keeps whether it blocks and where. Path searching is not rebuilt.
using UnityEngine;

namespace Pathfinding
{
    public class Seeker : MonoBehaviour { }

    public class Path { }

    public class GraphNode { }

    public class BlockManager : MonoBehaviour
    {
        public class TraversalProvider { }
    }

    public class SingleNodeBlocker : MonoBehaviour
    {
        public bool isBlocking { get; private set; }
        public Vector3 blockedPosition { get; private set; }

        public void BlockAtCurrentPosition()
        {
            isBlocking = true;
            blockedPosition = transform.position;
        }

        public void Unblock() { isBlocking = false; }
    }
}
