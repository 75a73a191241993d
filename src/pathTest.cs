/*
 * Moves this object along the ChickenPath route over 1.5 s at constant speed and destroys it when
 * the route ends, spinning it about z by speed degrees per second.
 */
using UnityEngine;

public class pathTest : MonoBehaviour {

    public GameObject target;
    public float speed;

    // Use this for initialization
    void Start()
    {
        target = GameObject.Find("ChickenPoint");
        iTween.MoveTo(this.gameObject, iTween.Hash("path", iTweenPath.GetPath("ChickenPath"), "time", 1.5f, "easetype", iTween.EaseType.linear, "looktime", 0.1f));
        Destroy(this.gameObject, 1.5f);
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(new Vector3(0, 0, 1f * Time.smoothDeltaTime * speed));
    }
}
