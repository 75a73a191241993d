using UnityEngine;

public class meteoRotate : MonoBehaviour {

    private Vector3 angle;
    // Use this for initialization
    void Start () {
        angle = this.transform.eulerAngles;
    }
	
	// Update is called once per frame
	void Update () {
        // Turns 20 degrees per second around z at any frame rate. Keeping angle avoids reading
        // back normalised eulerAngles.
        angle.z += Time.deltaTime * 20.0f;
        this.transform.eulerAngles = angle;
    }
}
