/*
 * Holds one public terrain identifier string and has no behaviour of its own.
 */
using UnityEngine;

public class EasyRoads3DTerrainID : MonoBehaviour {
	public string terrainid;
}
