using UnityEngine;

public class BaubleLight : MonoBehaviour {
    public float rate = 1.0f;
    Renderer rend;
    private float offset;
    private float t;
    // Use this for initialization
    void Start () {
        rend = GetComponent<Renderer>();
        offset = Random.Range(0.0f, 1.0f);
	}
	
	// Update is called once per frame
	void Update () {
        t += Time.deltaTime * rate;
        rend.material.SetFloat("_EmitStrength", (Mathf.Abs(Mathf.Sin(t)) + offset) * 1.5f);
    }
}
