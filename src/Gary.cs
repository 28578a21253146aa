using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// script for a character used in trailer builds
/// </summary>
public class Gary : MonoBehaviour
{
    //for if we are on trailer build
    public bool makeATrailerBuild;
    public List<GameObject> objectsToTurnOff = new List<GameObject>();

    // Start is called before the first frame update
    void Start()
    {
        //turn off objects if trailer build mode is on
        if (makeATrailerBuild == true)
        {
            //turn off using list
            for(int i = 0; i < objectsToTurnOff.Count; i++)
            {
                objectsToTurnOff[i].SetActive(false);
            }
        }
    }

    // Update is called once per frame
    // incase we aren't on trailer build mode from the beginning
    void Update()
    {
        //turn objects off using G key
        if (makeATrailerBuild == true && Input.GetKeyDown(KeyCode.G))
        {
            //turn off using list
            for (int i = 0; i < objectsToTurnOff.Count; i++)
            {
                objectsToTurnOff[i].SetActive(false);
            }
        }
    }
}
