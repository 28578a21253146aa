/*
 * Component with no members, present on an object only as a type.
 */
using UnityEngine;

public class AudioColliderSilencer : MonoBehaviour
{
    
}
