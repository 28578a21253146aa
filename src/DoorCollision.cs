using UnityEngine;

public class DoorCollision : MonoBehaviour
{
    public bool collision;

    // if an object collides with the trigger
    private void OnTriggerEnter(Collider col)
    {
        if (col != null)
        {
            collision = true;
        }
    }

    private void OnTriggerExit(Collider col)
    {
        if (col != null)
        {
            collision = false;
        }
    }

}
