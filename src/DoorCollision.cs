/*
 * Counts the colliders currently inside this trigger, so collision stays true until the last one
 * leaves.
 */
using UnityEngine;

public class DoorCollision : MonoBehaviour
{
    public bool collision;
    int inside;

    // if an object collides with the trigger
    private void OnTriggerEnter(Collider col)
    {
        if (col != null)
        {
            inside++;
            collision = true;
        }
    }

    private void OnTriggerExit(Collider col)
    {
        if (col != null)
        {
            inside--;
            collision = inside > 0;
        }
    }

}
