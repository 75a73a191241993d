/*
 * Shakes the camera for as long as other code keeps the public `shake` value above zero. A
 * coroutine started in `Start` runs every frame, offsetting the camera from the position saved on
 * enable while `shake` counts down. When `shake` reaches zero, the camera snaps back.
 */
using UnityEngine;
using System.Collections;

public class IngameManager : MonoBehaviour {
    /// <summary>
    /// Holds the instance from the most recent `Awake`.
    /// </summary>
    public static IngameManager mm = null;
    new Camera camera;
    private Vector3 worldPos;
    public Transform camTransform;
    public float shake = 0;
    public float shakeAmount = 0.3f;
    public float decreaseFactor = 1.0f;
    Vector3 originalPos;

    private bool b_shake = true;

    void Awake() {

        mm = this;

        if (camTransform == null)
        {
            camTransform = GetComponent(typeof(Transform)) as Transform;
        }
        camera = GetComponent<Camera>();
    }

    void Start()
    {
        StartCoroutine(CameraShake());
    }

    void OnEnable()    {
        // `OnEnable` runs before `Start`, so the rest position is saved before shaking begins.
        originalPos = camTransform.localPosition;
    }

    IEnumerator CameraShake()
    {
        while(b_shake)
        {
            if (shake > 0)
            {
                // With `shakeAmount` at 0.3, x moves within ±0.15 and y within ±0.03.
                camTransform.localPosition = originalPos + new Vector3(Random.Range(-0.5f, 0.5f), Random.Range(-0.1f, 0.1f), 0f) * shakeAmount;
                // With `decreaseFactor` at 1, a `shake` of 0.5 lasts about half a second.
                shake -= Time.deltaTime * decreaseFactor;
            }
            else
            {
                shake = 0f;
                camTransform.localPosition = originalPos;
            }
            yield return new WaitForEndOfFrame();
        }
    }
}
