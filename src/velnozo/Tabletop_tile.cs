using UnityEngine;

namespace velnozo {

/// <summary>
/// A board tile: its cover and who stands on it.
/// </summary>
public class Tabletop_tile : MonoBehaviour {
	public TileCoverType tileCoverType;
	public TileOccupationType occupationState;
	public Tabletop_character characterOnTile;
}
}
