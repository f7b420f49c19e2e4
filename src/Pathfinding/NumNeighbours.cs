using UnityEngine;



namespace Pathfinding {
    /// <summary>Number of neighbours for a single graph node.</summary>
    public enum NumNeighbours {
        /// <summary>
        /// Keep this order, since Six is 0 and the default value.
        /// </summary>
        Six,
        Eight
    }
}
