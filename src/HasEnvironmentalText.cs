using UnityEngine;

public class HasEnvironmentalText : MonoBehaviour {

    public int textIndex = 0;
    // use higher threshold if we want to have stuff followed to the end by a sub - eg watching a video
    public bool showWhenCutoff0 = false;

    public float individualDetectionDistance = 3.25f;
}
