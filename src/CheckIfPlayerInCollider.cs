using UnityEngine;

public class CheckIfPlayerInCollider : MonoBehaviour
{
    bool playerInDoor;

    void Update()
    {
        if (playerInDoor == true)
        {
            GetComponent<BoxCollider>().enabled = false;
        }
    }

    void OnTriggerEnter(Collider col) // Check for player entering area
    {
        if (col.gameObject.CompareTag("Player"))
        {
            playerInDoor = true;
        }
    }

    void OnTriggerStay(Collider col) // Check for player staying in area
    {
        if (col.gameObject.CompareTag("Player"))
        {
            playerInDoor = true;
        }
    }

    void OnTriggerExit(Collider col) // Check for player exiting area
    {
        if (col.gameObject.CompareTag("Player"))
        {
            playerInDoor = false;
            GetComponent<BoxCollider>().enabled = true;
        }
    }
}
