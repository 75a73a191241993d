/*
 * Forwards each OnGUI pass to the Reporter component on the same GameObject, which is fetched once
 * in Awake.
 */
using UnityEngine;

public class ReporterGUI : MonoBehaviour {

    private Reporter reporter;

    public ReporterGUI() {
    }
	
    private void Awake() {
        this.reporter = base.gameObject.GetComponent<Reporter>();
    }

    private void OnGUI() {
        this.reporter.OnGUIDraw();
    }
}
