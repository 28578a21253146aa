/*
 * Keeps one persistent on-screen readout that shows, every frame, the concert programme's
 * occlusion path distance parameter as read from the audio manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioProfiler : MonoBehaviour {
    public static AudioProfiler instance = null;
    public UnityEngine.UI.Text Text;
    public FadeToGrey fadeTogrey;
    public GameObject player;
    private Camera playerCamera;
    public GameObject AudioObject;
	void Awake () {
        // Persistence is requested before the singleton check. A later copy, such as one in a
        // reloaded scene, then destroys itself, and the first stays current.
        DontDestroyOnLoad(gameObject);
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }
    private void Start()
    {
        playerCamera = player.GetComponent<Camera>();
    }

    // Update is called once per frame
    private void Update ()
    {

        Text.text = "Distance to Concert Programme along occlusion path: " + AudioManager.instance.GetParameterValue(AudioManager.instance.Programme3d, "OcclusionPathDistance");
	}
}
