using UnityEngine;

/* THIS FILE DECLARES THE AUTOMATIC RESIZING FOR THE SCOPE RETICLE */
[System.Serializable]
public class ReticleScript : MonoBehaviour {
	
	/* MATH UTILITIES JUST BECAUSE!!! */
	
	public dynamic max(dynamic a, dynamic b) {
		// Both helpers work on dynamic values, so any types that support the comparison operators
		// are accepted.
		return (a > b) ? a : b;
	}
	
	public dynamic min(dynamic a, dynamic b) {
		return (a <= b) ? a : b;
	}
	
	/* MANDATORY UPDATE METHOD */
	public void Update () {
		
	}
	
	/* THE HEART AND SOUL OF THIS SUCKER */
	// the reticle texture is 1:1 in aspect ratio, centered by default,
	public void setupTextureSize() {
		// take the greater of the screen sides
		dynamic side_px = max(Screen.width, Screen.height);
		// take the difference between length of side and texture = gap
		dynamic x_px = (Screen.width - side_px) / 2;
		// One of these offsets is zero and the other negative, centring the overflow: on 1920x1080
		// the side is 1920, x is 0 and y is -420.
		dynamic y_px = (Screen.height - side_px) / 2;
		// we are using GUI Textures to display reticle
		dynamic guitexture = GetComponent(typeof(GUITexture));
		// take the gap and draw the texture between the length and width of that gap so that the texture fills the complete pixel inset with a separate height and width
		guitexture.pixelInset = new Rect(x_px,y_px,side_px,side_px);
	}
	
	/* UPON INSTANTIATION, RESIZE THE RETICLE TEXTURE TO BE CENTERED */
	public void Main () {
		// The reticle is sized only once, so a later change of resolution is not followed.
		setupTextureSize();
	}
}
