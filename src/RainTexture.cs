/*
 * Wipes a white mask texture to black with spreading drops. Start fills a width × height pixel
 * array with white, uploads it to a new texture and sets that texture as _CutTex on every object
 * tagged Rain. Setting startEffect starts CircleManager, which launches a DrawCircles coroutine at
 * a random point every dropRate seconds until every pixel is black. Each DrawCircles grows its
 * circle in steps of 10 pixels and darkens it through Circle. All drops write into the shared
 * colours array, which Circle uploads whole.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class RainTexture : MonoBehaviour {

    Texture2D texture;
    
    Color32[] colours;
    
    int x, y;
    /// <summary>
    /// Scratch values reused by Circle for each mirrored quadrant offset.
    /// </summary>
    int px, nx, py, ny, d;
    public bool startEffect;
    public int width = 1024;
    public int height = 1024;
    public float dropRate = 0.1f;
    public float spreadRate = 0.2f;
    public float opacityRate = 0.2f;

    [HideInInspector]
    public Color pxpy = new Color(1f,1f,1f);
    [HideInInspector]
    public Color nxpy = new Color(1f,1f,1f);
    [HideInInspector]
    public Color pxny = new Color(1f,1f,1f);
    [HideInInspector]
    public Color nxny = new Color(1f,1f,1f);


    private bool complete = true;

    void Start ()
    {   
        colours = new Color32[(width * height)];

        texture = new Texture2D(width, height);

        GameObject[] rainEffects = GameObject.FindGameObjectsWithTag("Rain");

        foreach (GameObject go in rainEffects)
        {
            go.GetComponent<Renderer>().material.SetTexture("_CutTex", texture);
        }

        #region Draw image to texture
        for (int n = 0; n < colours.Length; n++)
        {
            colours[n] = Color.white;
        }

        #endregion
        texture.SetPixels32(colours);
        texture.Apply();
    }

    void Update ()
    {
        // The flag is cleared at once, so one setting starts only one CircleManager.
        if (startEffect)
        {
            StartCoroutine(CircleManager(texture));
            startEffect = false;
        }
    }
    
    public void Circle(Texture2D tex, int cx, int cy, int r)
    {
        for (x = 0; x <= r; x++)
        {

            // Half-height of the circle at column x: for r = 11, d is 11 at x = 0 and 0 at x = 11.
            d = (int)Mathf.Ceil(Mathf.Sqrt(r * r - x * x));

            for (y = 0; y <= d; y++)
            {
                px = cx + x;
                nx = cx - x;
                py = cy + y;
                ny = cy - y;

                // Each pass darkens a pixel by opacityRate per channel, clamped at zero, so with
                // 0.2 five overlapping passes turn white into black.
                pxpy.r = Mathf.Max(tex.GetPixel(px, py).r - opacityRate, 0.0f);
                pxpy.g = Mathf.Max(tex.GetPixel(px, py).g - opacityRate, 0.0f);
                pxpy.b = Mathf.Max(tex.GetPixel(px, py).b - opacityRate, 0.0f);


                nxpy.r = Mathf.Max(tex.GetPixel(nx, py).r - opacityRate, 0.0f);
                nxpy.g = Mathf.Max(tex.GetPixel(nx, py).g - opacityRate, 0.0f);
                nxpy.b = Mathf.Max(tex.GetPixel(nx, py).b - opacityRate, 0.0f);


                pxny.r = Mathf.Max(tex.GetPixel(px, ny).r - opacityRate, 0.0f);
                pxny.g = Mathf.Max(tex.GetPixel(px, ny).g - opacityRate, 0.0f);
                pxny.b = Mathf.Max(tex.GetPixel(px, ny).b - opacityRate, 0.0f);


                nxny.r = Mathf.Max(tex.GetPixel(nx, ny).r - opacityRate, 0.0f);
                nxny.g = Mathf.Max(tex.GetPixel(nx, ny).g - opacityRate, 0.0f);
                nxny.b = Mathf.Max(tex.GetPixel(nx, ny).b - opacityRate, 0.0f);

                // Coordinates past an edge wrap to the opposite edge, so a drop near a border
                // continues on the other side.
                if (py >= height)
                    py = py - height;
                else if (py < 0)
                    py = height + py;

                if (ny >= height)
                    ny = ny - height;
                else if (ny < 0)
                    ny = height + ny;


                if (px >= width)
                    px = px - width;
                else if (px < 0)
                    px = width + px;

                if (nx >= width)
                    nx = nx - width;
                else if (nx < 0)
                    nx = width + nx;


                // Only the array is written per pixel; the whole array goes to the texture once
                // after the loops, and DrawCircles applies it.
                colours[width * py + px] = pxpy;
                colours[width * py + nx] = nxpy;
                colours[width * ny + px] = pxny;
                colours[width * ny + nx] = nxny;
            }
        }
        tex.SetPixels32(colours);
    }

    bool textureComplete(Texture2D tex)
    {
        complete = true;

        // Returns false at the first pixel that isn't opaque black, so the full scan runs only
        // once the wipe has finished.
        foreach (Color col in tex.GetPixels())
        {
            if (col != Color.black)
            {
                complete = false;
                break;
            }
        }

        return complete;
    }

    public IEnumerator CircleManager(Texture2D tex)
    {
        while (!textureComplete(tex))
        {
            // Random.Range with ints excludes its maximum, so the radius is 1 to 34 and the centre
            // always lies inside the texture.
            StartCoroutine(DrawCircles(texture, Random.Range(0, width), Random.Range(0, height), Random.Range(1, 35)));
            yield return new WaitForSeconds(dropRate);
        }
    }

    public IEnumerator DrawCircles(Texture2D tex, int x, int y, int radius)
    {
        int r = 1;
        while (r < radius)
        {
            // The radius grows before each draw, so a target of 34 is drawn at 11, 21, 31 and 41.
            r = r + 10;
            Circle(tex, x, y, r);
            texture.Apply();
            yield return new WaitForSeconds(spreadRate);
        }
    }
}
