using TMPro;
using UnityEngine;

public class CustomEventManager : MonoBehaviour
{

    public delegate void MoveAction();
    public static event MoveAction OnPlayerMove;
    public static event MoveAction OnCameraMove;

    public GameObject Player;

    private Vector3 previousPlayerPos;
    private Quaternion previousPlayerRotation;

   
    private void Start()
    {
        previousPlayerPos = Player.transform.position;
        previousPlayerRotation = Player.transform.rotation;
    }
    // Update is called once per frame
    void Update()
    {
        //if this position difference is greater than 0.1 then the player has moved
        if (Vector3.Distance(Player.transform.position, previousPlayerPos) > 0.1)
        {
            if (OnPlayerMove != null)
                OnPlayerMove();
            previousPlayerPos = Player.transform.position;
            previousPlayerRotation = Player.transform.rotation;
        }
    }
}
