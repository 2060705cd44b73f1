/*
 * Shows or hides the scope overlay. Scope enables or disables two children as a pair: the
 * "Reticle" GUI element and the "Scope Info" TimePanel.
 */
using UnityEngine;

[System.Serializable]
public class ScopeScript : MonoBehaviour {
	public bool scoped = false;
	
	// Update is called once per frame
	public void Update () {
		
	}
	
	public void Scope(dynamic show) {
		// Only the truthiness of show is checked, because the parameter is dynamic.
		if(show) {
			((GUIElement) transform.Find("Reticle").GetComponent(typeof(GUIElement))).enabled = true;
			((TimePanel) transform.Find("Scope Info").GetComponent(typeof(TimePanel))).enabled = true;
		}
		else {
			((GUIElement) transform.Find("Reticle").GetComponent(typeof(GUIElement))).enabled = false;
			((TimePanel) transform.Find("Scope Info").GetComponent(typeof(TimePanel))).enabled = false;
		}
	}
}
