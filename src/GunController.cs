/*
 * Drives the rifle. A right-click raises it with an animation and then scopes in. Scoping in zooms
 * the camera, shows the scope overlay and hides the rifle model. The next right-click scopes out
 * and plays the put-away animation. Each zoom level above 1 halves the field of view and the mouse
 * sensitivity. A left-click casts a ray that skips layer 8 and logs what it hits.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class GunController : MonoBehaviour {
	private int DEFAULT_FOV = 60;
	private int DEFAULT_SENSITIVITY = 1;

	/// <summary>
	/// True while the rifle is lowered. It flips after each accepted right-click.
	/// </summary>
	private bool down = true;
	
	public Transform Gun;
	public float sensitivity;
	public float fieldOfView;

	private int zoomLevel = 1;
	private bool zoomedIn = false;
	/// <summary>
	/// Set by init, which Main calls. Scope dereferences it, so init must run before any scoping.
	/// </summary>
	private dynamic Group;
	private bool gun_coming_up = false;

	public GunController() {
		sensitivity = DEFAULT_SENSITIVITY;
		fieldOfView = DEFAULT_FOV;
	}
	
	public void init() {
		Group = Gun.Find("Armature").Find("Group");
	}

	public void SetMouseSensitivity(dynamic v) {
		((dynamic) GetComponent("MouseLook")).sensitivityX = v;
		((dynamic) transform.Find("Main Camera").GetComponent("MouseLook")).sensitivityY = v;
	}

	public void Scope(dynamic show) {
		if (show) {
			ZoomIn();
			((ScopeScript) GameObject.Find("Scope").GetComponent(typeof(ScopeScript))).Scope(true);
			Group.renderer.enabled = false;
		}
		else {
			ZoomOut();
			((ScopeScript) GameObject.Find("Scope").GetComponent(typeof(ScopeScript))).Scope(false);
			Group.renderer.enabled = true;
		}
	}
	
	public IEnumerator mouseDown() {
		// A right-click while the rifle is still coming up is ignored.
		if(gun_coming_up) yield break;
		if(down) {
			gun_coming_up = true;
			Gun.animation.Play ("Bring_Up");
			// Scoping waits for the full raise clip. gun_coming_up blocks new presses until then.
			yield return new WaitForSeconds(Gun.animation["Bring_Up"].length);
			Scope(true);
			gun_coming_up = false;
		}
		else {
			Scope(false);
			Gun.animation.Play ("Put_Away");
		}
		down = !down;
		yield return null;
	}

	public void MouseDown() {
		Debug.Log("hax");
	}

	public void SetZoomLevel(int level) {
		if (level < 1) level = 1;
		zoomLevel = level;
		// Reapplies the new level at once when already scoped. Otherwise it is only stored.
		if (zoomedIn) ZoomIn();
	}

	public int GetZoomLevel() {
		return zoomLevel;
	}

	public void ZoomIn() {
		ZoomIn(zoomLevel);
	}

	public void ZoomIn(int level) {
		zoomedIn = true;
		// For example, fieldOfView 60 at level 3 gives 60 / 2^2 = 15, and sensitivity 1 gives
		// 0.25.
		transform.Find("Main Camera").camera.fieldOfView = (float) (fieldOfView / Math.Pow(2, level - 1));
		this.SetMouseSensitivity((float) (sensitivity / Math.Pow(2, level - 1)));
	}

	public void ZoomOut() {
		// Level 1 divides by 2^0, so zooming out restores the default field of view and
		// sensitivity; zoomedIn is cleared after it so later SetZoomLevel calls stay unzoomed.
		ZoomIn(1);
		zoomedIn = false;
	}

	public void Update () {
		if(Input.GetButtonDown("Fire2")) {
			StartCoroutine(mouseDown());
		}

		if(Input.GetButtonDown("Fire1")) Shoot();
	}
	
	public void Shoot() {
		RaycastHit hit;
		int layerMask = 1 << 8;
		// The inverted mask hits every layer except layer 8.
		layerMask = ~layerMask;
		
		Camera camera = transform.Find("Main Camera").camera;
		// The ray runs forward from the camera for up to 10000 units.
		if (Physics.Raycast(camera.transform.position, camera.transform.TransformDirection(Vector3.forward), out hit, 10000, layerMask)) {
			Debug.Log("Hit " + hit.transform.name + " at " + hit.distance);
		}
	}

	public void Main () {
		Screen.lockCursor = true;
		init();
	}
}
