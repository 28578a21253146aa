using UnityEngine;

public class ParticleEffectSpin : MonoBehaviour
{
    public float rate = 5.0f;

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(new Vector3(0.0f, 0.0f, rate), Space.Self);
    }
}
