/*
 * Tags a floor object with a SurfaceMaterial value set in the Inspector.
 */
using UnityEngine;

public class FloorTag : MonoBehaviour {
    public SurfaceMaterial floorTag;

	
}
