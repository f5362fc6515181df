using UnityEngine;

public class Rotate : MonoBehaviour {
    public Vector3 rotationaxis;
    public float speed;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // There is no deltaTime here, so speed is degrees per frame.
        transform.Rotate(rotationaxis * speed);
	}
}
