/*
 * Morphs this object's mesh between two shapes each time it is interacted with: one MeshFilter
 * holds the warped form and the other the normal form. Start copies the warped vertex positions
 * onto the object's own mesh. Each Interact runs the warp coroutine in the current direction and
 * then flips the direction, so successive interactions alternate warped-to-normal and
 * normal-to-warped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MeshWarp : InteractableObject
{
    public MeshFilter warped;
    public MeshFilter normal;

    public Vector3[] oldVertices;
    public Vector3[] newVertices;

    public Vector2[] oldUV;
    public Vector2[] newUV;

    /// <summary>
    /// True means the next Interact warps toward the normal shape.
    /// </summary>
    private bool warpedBool = true;

    // Use this for initialization
    public void Start()
    {
        //https://docs.unity3d.com/ScriptReference/Mesh.html
        GetComponent<MeshFilter>().mesh.vertices = warped.mesh.vertices.Clone() as Vector3[];
    }

    public override void Interact()
    {
        StartCoroutine(warp(warpedBool));

        if (warpedBool == true)
        {
            warpedBool = false;
        }
        else
        {
            warpedBool = true;
        }
    }

    public IEnumerator warp(bool warpedBool)
    {
        // Both source meshes are snapshotted on every run. Vertices and UVs are blended by index,
        // so the two meshes need the same vertex count and UV count.
        oldVertices = warped.mesh.vertices.Clone() as Vector3[];
        newVertices = normal.mesh.vertices.Clone() as Vector3[];

        oldUV = warped.mesh.uv.Clone() as Vector2[];
        newUV = normal.mesh.uv.Clone() as Vector2[];

        Mesh mesh = new Mesh();

        Vector3[] vertices = mesh.vertices;
        Vector2[] uv = mesh.uv;

        float i = 0.0f;

        if (warpedBool == true)
        {
            vertices = oldVertices.Clone() as Vector3[];
            uv = oldUV.Clone() as Vector2[];

            while (i < 1.0f)
            {
                // At 0.2 per second, each warp takes about 5 seconds.
                i += Time.deltaTime * 0.2f;
                for (int x = 0; x < oldVertices.Length; x++)
                {
                    vertices[x] = Vector3.Lerp(oldVertices[x], newVertices[x], i);
                }

                for (int x = 0; x < oldUV.Length; x++)
                {
                    uv[x] = Vector3.Lerp(oldUV[x], newUV[x], i);
                }


                GetComponent<MeshFilter>().mesh.vertices = vertices;
                GetComponent<MeshFilter>().mesh.uv = uv;
                // Bounds are recomputed after the vertices move so that culling uses the new
                // shape.
                GetComponent<MeshFilter>().mesh.RecalculateBounds();
                yield return new WaitForEndOfFrame();
            }
        }
        else
        {
            vertices = newVertices.Clone() as Vector3[];
            uv = newUV.Clone() as Vector2[];

            while (i < 1.0f)
            {
                i += Time.deltaTime * 0.2f;
                for (int x = 0; x < oldVertices.Length; x++)
                {
                    // Reverse direction: the same blend with the endpoints swapped.
                    vertices[x] = Vector3.Lerp(newVertices[x], oldVertices[x], i);
                }

                for (int x = 0; x < oldUV.Length; x++)
                {
                    uv[x] = Vector3.Lerp(newUV[x], oldUV[x], i);
                }

                GetComponent<MeshFilter>().mesh.vertices = vertices;
                GetComponent<MeshFilter>().mesh.uv = uv;
                GetComponent<MeshFilter>().mesh.RecalculateBounds();
                yield return new WaitForEndOfFrame();
            }

        }
           
    }
}
