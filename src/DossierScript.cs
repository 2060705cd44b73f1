/*
 * Shows a full-screen dossier of images that the "Dossier" button toggles open and closed. While
 * it is open, OnGUI draws an optional background, the current image in a scroll view, and a bottom
 * row of Previous, Close and Next buttons. The buttons call the same methods that other scripts
 * can call. image_index is the state that the navigation methods and OnGUI share.
 */
using UnityEngine;

[System.Serializable]
public class DossierScript : MonoBehaviour {
	public Texture[] images;
	/// <summary>
	/// When images is empty, ShowImage still leaves this at 0, and OnGUI's bounds check then skips
	/// drawing.
	/// </summary>
	private int image_index = 0;
	
	public Texture backgroundTexture;
	private bool open = false;
	private Vector2 scrollPosition = Vector2.zero;
	
	// Update is called once per frame
	public void Update () {
		if(Input.GetButtonDown("Dossier")) SetDossierOpen(!open);
	}
	
	public void CloseDossier() {
		SetDossierOpen(false);
	}
	
	public void OpenDossier() {
		SetDossierOpen(true);
	}
	
	public void SetDossierOpen(bool b) {
		open = b;
		// The cursor is locked while the dossier is closed and freed while it is open.
		Screen.lockCursor = !b;
	}
	
	public void ShowImage(int i) {
		// An index past the end shows the last image.
		if(i >= images.Length) i = images.Length - 1;
		if(i < 0) i = 0;
		image_index = i;
	}
	
	public void NextImage() {
		int index = image_index + 1;
		// Wraps past the last image back to 0.
		if(index >= images.Length) index = 0;
		ShowImage(index);
	}
	
	public void PreviousImage() {
		int index = image_index - 1;
		// Adding the length wraps to the last image. With 3 images, index 0 - 1 = -1 becomes 2.
		if(index < 0) index += images.Length;
		ShowImage(index);
	}

	public void OnGUI() {
		if(open) {
			if(backgroundTexture != null) GUI.Label(new Rect(0,0,backgroundTexture.width, backgroundTexture.height), backgroundTexture);
			if(image_index >= 0 && image_index < images.Length) {
				// The viewport stops one tenth of the screen above the bottom, leaving room for
				// the button row. At 1080 px tall it is 972 px, and the buttons sit at y 972 with
				// a height of 108.
				Rect view_port = new Rect(0,0,Screen.width, Screen.height - Screen.height/10);
				Rect scroll_rect = new Rect(0,0,images[image_index].width, images[image_index].height);
				scrollPosition = GUI.BeginScrollView(view_port,scrollPosition,scroll_rect);
				GUI.Label(scroll_rect, images[image_index]);
				GUI.EndScrollView();
			}
			
			bool prevImg = GUI.Button(new Rect(0,Screen.height - Screen.height/10,Screen.width/5, Screen.height/10), "Previous");
			bool nextImg = GUI.Button(new Rect(Screen.width - Screen.width/5,Screen.height - Screen.height/10,Screen.width/5, Screen.height/10), "Next");
			// Each button is a fifth of the screen wide. Close starts at width/2 - width/10, which
			// centres it.
			bool close = GUI.Button(new Rect(Screen.width/2 - Screen.width/10,Screen.height - Screen.height/10,Screen.width/5, Screen.height/10), "Close");
			
			if(close) CloseDossier();
			if(prevImg) PreviousImage();
			if(nextImg) NextImage();	
		}
	}
}
