/*
 * Scales a wall's main texture so that its horizontal repeat follows the object's height scale.
 * Start applies it when tile is set, and ResetTile returns the scale to 1 by 1.
 */
using UnityEngine;

public class WallTiling : MonoBehaviour
{
    public bool tile;
    private Renderer rend;
    private Transform t;

    // Start is called before the first frame update
    void Start()
    {
        rend = gameObject.GetComponent<Renderer>();
        t = gameObject.GetComponent<Transform>();

        if (tile)
            Tile();
    }

    //Tiles the texture horizontally by the object's height scale so a full wall is tiled appropriately.
    public void Tile ()
    {
        // For example, a localScale.y of 6 gives an x scale of 2; reading rend.material gives this
        // renderer its own material instance.
        rend.material.SetTextureScale("_MainTex", new Vector2(t.localScale.y/3, .99f));
    }

    public void ResetTile ()
    {
        rend.material.SetTextureScale("_MainTex", new Vector2(1, 1));
    }
}
