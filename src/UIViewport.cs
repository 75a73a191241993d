using UnityEngine;

/// <summary>
/// Resizes this camera's viewport to fit the on-screen region between two transforms seen by the source camera.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	/// <summary>
	/// When left empty, Start falls back to Camera.main.
	/// </summary>
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	Camera mCam;

	void Start ()
	{
		mCam = GetComponent<Camera>();
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	/// <summary>
	/// LateUpdate runs after this frame's Update calls, so the rect follows wherever the two
	/// transforms ended up.
	/// </summary>
	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			// Only topLeft's active state decides; while it is hidden this camera is switched off.
			if (topLeft.gameObject.activeInHierarchy)
			{
				// Convert the world coordinates into screen coordinates using the source camera
				Vector3 v0 = sourceCamera.WorldToScreenPoint(topLeft.position);
				Vector3 v1 = sourceCamera.WorldToScreenPoint(bottomRight.position);

				// Calculate the rect using the converted world coordinates
				Rect rect = new Rect(v0.x / Screen.width, v1.y / Screen.height,
					(v1.x - v0.x) / Screen.width, (v0.y - v1.y) / Screen.height);
				// Orthographic size scales with the rect height, e.g. fullSize 1 and a rect half
				// the screen tall gives size 0.5.
				float size = fullSize * rect.height;

				// Assign the rect and the orthographic size
				if (rect != mCam.rect) mCam.rect = rect;
				if (mCam.orthographicSize != size) mCam.orthographicSize = size;
				mCam.enabled = true;
			}
			else
			{
				mCam.enabled = false;
			}
		}
	}
}
