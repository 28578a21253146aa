using UnityEngine;

public class OcclusionSphere : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnDrawGizmos()
    {
        Gizmos.DrawIcon(transform.position, "FMODEmitter.tiff", true);
    }
}
