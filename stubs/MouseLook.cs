// Stand-in of the engine's standard MouseLook script: no real mouse look, and the view does not
// turn. It holds only the two sensitivities that GunController sets.
using UnityEngine;

public class MouseLook : MonoBehaviour {
	public float sensitivityX = 1;
	public float sensitivityY = 1;
}
