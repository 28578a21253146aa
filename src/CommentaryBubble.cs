using TMPro;
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
[RequireComponent(typeof(AudioSource))]
public class CommentaryBubble : InteractableObject
{
    private SpriteRenderer spriteRenderer;
    private AudioSource audioSource;
    private DisplayMemories_FPC displayMemories;

    public bool isPlaying;       //used in detect and interact

    public GameObject text;      //referenced in scene

    // Start is called before the first frame update
    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        audioSource = GetComponent<AudioSource>();
        displayMemories = FindObjectOfType<DisplayMemories_FPC>();

    }

    // Update is called once per frame
    void Update()
    {
        //face player
        //billboarding
        transform.LookAt(Camera.main.transform.position, -Vector3.up);

        //clamp y rotation
        Vector3 tempVec = transform.localEulerAngles;
        tempVec.x = 0;
        tempVec.z = 0;
        transform.localEulerAngles = tempVec;

        //determine if are playing
        if(audioSource.isPlaying == true)
        {
            isPlaying = true;
        }
        else
        {
            isPlaying = false;
        }
    }

    /// <summary>
    /// play commentary audio when clicked
    /// </summary>
    public override void Interact()
    {
        //set forcequit to true
        displayMemories.forceQuit = true;

        //play audio
        audioSource.Play();
    }

    /// <summary>
    /// stop commentary audio when un-clicked
    /// </summary>
    public override void EndInteraction()
    {
        //stop audio
        audioSource.Stop();
    }
}
