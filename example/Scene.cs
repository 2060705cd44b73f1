// Builds the scene that the scripts expect, as the engine's editor would: the objects by the names
// that the scripts look up, their components and the fields set in the inspector, then calls Main()
// on each script. Art is blank placeholder textures.
using UnityEngine;

public static class Scene {
	public static GunController Build(int width, int height, float targetDistance) {
		Engine.Reset();
		Screen.width = width;
		Screen.height = height;

		GameObject player = new GameObject("Player");
		GunController gun = player.AddComponent<GunController>();
		player.AddComponent<MouseLook>();
		GameObject camera = Child("Main Camera", player);
		camera.AddComponent<Camera>().fieldOfView = 60;
		camera.AddComponent<MouseLook>();
		GameObject rifle = Child("Rifle", camera);
		Animation clips = rifle.AddComponent<Animation>();
		clips.AddClip("Bring_Up", 0.5f);
		clips.AddClip("Put_Away", 0.5f);
		gun.Gun = rifle.transform;
		// The rifle model, just in front of the camera on layer 8, which the rays skip.
		GameObject group = Child("Group", Child("Armature", rifle));
		group.AddComponent<Renderer>();
		group.layer = 8;
		group.transform.position = new Vector3(0, 0, 1);
		group.AddComponent<SphereCollider>().radius = 0.5f;

		GameObject scope = new GameObject("Scope");
		scope.AddComponent<ScopeScript>();
		GameObject reticle = Child("Reticle", scope);
		reticle.AddComponent<GUITexture>().enabled = false;
		reticle.AddComponent<ReticleScript>();
		TimePanel panel = Child("Scope Info", scope).AddComponent<TimePanel>();
		panel.enabled = false;
		panel.gun = gun;
		panel.style = new GUIStyle { name = "plain" };
		panel.selectedStyle = new GUIStyle { name = "SELECTED" };

		DossierScript dossier = new GameObject("Dossier").AddComponent<DossierScript>();
		dossier.images = new Texture[] { new Texture(800, 600), new Texture(1024, 768), new Texture(640, 480) };
		dossier.backgroundTexture = new Texture(width, height);

		// The target's surface lies targetDistance ahead of the camera.
		GameObject target = new GameObject("Target");
		target.transform.position = new Vector3(0, 0, targetDistance + 1);
		target.AddComponent<SphereCollider>().radius = 1;

		Engine.Start();
		return gun;
	}

	static GameObject Child(string name, GameObject parent) {
		GameObject child = new GameObject(name);
		child.transform.SetParent(parent.transform);
		return child;
	}
}
