/*
 * Only stores a reference to a target GameObject and has no behaviour.
 */
using UnityEngine;

public class AudioTarget : MonoBehaviour
{
    public GameObject audioTarget;
}
