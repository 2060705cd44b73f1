/* THIS FILE DECLARES THE CLASS FOR THE TIME PANEL THAT IS SEEN IN THE SCOPE */
using UnityEngine;
using System;

/* DECLARE AN ENUM OF FIELD NAMES TO REFERENCE WHICH FIELD IS SELECTED */
[Serializable]
public enum selectedField {
	YEAR,
	MONTH,
	DAY,
	HOUR,
	MINUTE,
	SECOND,
	ZOOM
};
/* DECLARATION OF THE TIMEPANEL CLASS */
[Serializable]
public class TimePanel : MonoBehaviour {
	// style for the gui
	public GUIStyle style;
	// style for the selected field
	public GUIStyle selectedStyle;
	// the gun to associate the time-panel with
	public GunController gun;
	
	private int distance = 0;
	private float nextPress = 0;
	private float velocity = 1;
	private selectedField selected;
	public DateTime time = DateTime.Now;
	// update is called on every frame
	public void Update () {
		updateDistance();
		
		if(Input.GetButtonDown("Time Left")) LeftPress();
		if(Input.GetButtonDown("Time Right")) RightPress();
		
		// Holding Up or Down repeats with a shrinking delay: 1 s, then 0.8, 0.64 and so on, so
		// long holds speed up.
		if(Input.GetButton("Time Up") && nextPress <= 0) {
			UpPress();
			nextPress = velocity;
			velocity *= 0.8f;
		}
		
		if(Input.GetButton("Time Down") && nextPress <= 0) {
			DownPress();
			nextPress = velocity;
			velocity *= 0.8f;
		}
		
		// Releasing either key resets the repeat delay so the next hold starts slow again.
		if(Input.GetButtonUp("Time Up") || Input.GetButtonUp("Time Down")) {
			nextPress = 0;
			velocity = 1;
		}
		
		// Scrolling moves one zoom step per frame whatever the wheel amount.
		if(Input.GetAxis("Mouse ScrollWheel") < 0) SetZoomLevel(GetZoomLevel() - 1);
		if(Input.GetAxis("Mouse ScrollWheel") > 0) SetZoomLevel(GetZoomLevel() + 1);
		// Decremented every frame, so nextPress goes negative while idle and the first held press
		// fires at once.
		nextPress -= Time.deltaTime;
	}
	
	/* RECEIVES THE PREVIOUS RECTANGLE AND A STRING TO CALCULATE NEXT POSITION OF A GUI ELEMENT */
	public Rect nextRect(Rect prevRect, string s) {
		return nextRect(prevRect,s,false);
	}
	public Rect nextRect(Rect prevRect, string s, bool vertical) {
		Vector2 size = style.CalcSize(new GUIContent(s));
		// Vertical placement starts a new row below the previous element, aligned to its left
		// edge; otherwise the element follows to the right.
		if(vertical) return new Rect(prevRect.x,prevRect.y + prevRect.height,size.x,size.y);
		else return new Rect(prevRect.x + prevRect.width,prevRect.y,size.x,size.y);
	}
	
	/* GETS THE DEFAULT STYLE FOR ANY FIELD, OR THE SELECTED STYLE IF THAT FIELD IS SELECTED */
	public GUIStyle GetStyle (selectedField field) {
		if(field == selected) return selectedStyle;
		else return style;
	}
	
	/* PROVIDES THE ACCESSIBLE DISTANCE INFORMATION FOR THE HUD FROM THE INTER-CAMERA MEMBER VARIABLE GunController gun. */
	public void updateDistance() {
		RaycastHit hit;
		int layerMask = 1 << 8;
		layerMask = ~layerMask;
		
		Camera camera = gun.transform.Find("Main Camera").camera;
		// Same ray and layer mask as GunController.Shoot, so the shown distance matches what a
		// shot would hit; no hit within 10000 units shows 0.
		if (Physics.Raycast(camera.transform.position, camera.transform.TransformDirection(Vector3.forward), out hit, 10000, layerMask)) {
			// Truncated to whole units for display.
			distance = (int) hit.distance;
		} else distance = 0;
	}
	
	/* PRINTS THE DISTANCE INFORMATION TO THE HUD */
	public void printDistanceInfo() {
		//create strings
		string str = "DIST: " + distance;
		// print to the overlay
		GUI.Label (new Rect(0,4*Screen.height / 5,200,200),str,style);
	}
	
	/* PRINTS THE ZOOM INFORMATION TO THE HUD */
	public void printZoomInfo() {
		//create strings
		string str = "x" + GetZoomLevel();
		Vector2 size = style.CalcSize (new GUIContent(str));
		// create rect to allow placement of elements
		Rect rect = new Rect(Screen.width - size.x, Screen.height - size.y, size.x, size.y);
		// print to overlay
		GUI.Label (rect, str, GetStyle (selectedField.ZOOM));
	}
	
	/* PRINTS THE TIME INFORMATION TO THE HUD */
	public void printTimeInfo() {
		//create strings
		string time_str = "TTIME:";
		string year_str = time.ToString("yyyy") + " /";
		string mon_str = time.ToString("MM") + " /";
		string day_str = time.ToString("dd") + " /";
		string hour_str = time.ToString("HH");
		string min_str = time.ToString(":mm");
		string sec_str = time.ToString(":ss");
		// create rect to allow placement of elements
		Rect rect = nextRect(new Rect(0,0,0,0),time_str);
		// print to overlay
		GUI.Label (rect, time_str, style);
		
		// The date fields go on the row below the label, then run left to right.
		rect = nextRect(rect,year_str, true);
		GUI.Label (rect, year_str, GetStyle(selectedField.YEAR));
		
		rect = nextRect(rect,mon_str);
		GUI.Label (rect, mon_str, GetStyle(selectedField.MONTH));
		
		rect = nextRect(rect,day_str);
		GUI.Label (rect, day_str, GetStyle(selectedField.DAY));
		
		rect = nextRect(rect,hour_str);
		GUI.Label (rect, hour_str, GetStyle(selectedField.HOUR));
		
		rect = nextRect(rect,min_str);
		GUI.Label (rect, min_str, GetStyle(selectedField.MINUTE));
		
		rect = nextRect(rect,sec_str);
		GUI.Label (rect, sec_str, GetStyle(selectedField.SECOND));
	}
	
	/* METHODS FACILITATING TIMEDATE ADJUSTMENT */
	
	public void UpPress() {
		switch(selected) {
		case selectedField.YEAR: 
			time = time.AddYears(1);
			break;
		// Adding a month or year can clamp the day, such as from January 31 to February 28 or 29.
		case selectedField.DAY:
			time = time.AddDays(1);
			break;
		case selectedField.MONTH:
			time = time.AddMonths(1);
			break;
		case selectedField.HOUR:
			time = time.AddHours(1);
			break;
		case selectedField.MINUTE:
			time = time.AddMinutes(1);
			break;
		case selectedField.SECOND:
			time = time.AddSeconds(1);
			break;
		case selectedField.ZOOM:
			SetZoomLevel(GetZoomLevel() + 1);
			break;
		}
	}
	
	public void DownPress() {
		switch(selected) {
		case selectedField.YEAR: 
			time = time.AddYears(-1);
			break;
		case selectedField.DAY:
			time = time.AddDays(-1);
			break;
		case selectedField.MONTH:
			time = time.AddMonths(-1);
			break;
		case selectedField.HOUR:
			time = time.AddHours(-1);
			break;
		case selectedField.MINUTE:
			time = time.AddMinutes(-1);
			break;
		case selectedField.SECOND:
			time = time.AddSeconds(-1);
			break;
		case selectedField.ZOOM:
			SetZoomLevel(GetZoomLevel() - 1);
			break;
		}
	}
	
	public void LeftPress() {
		switch(selected) {
		// YEAR is the leftmost field, so Left does nothing there.
		case selectedField.YEAR:
			break;
		case selectedField.MONTH:
			selected = selectedField.YEAR;
			break;
		case selectedField.DAY:
			selected = selectedField.MONTH;
			break;
		case selectedField.HOUR:
			selected = selectedField.DAY;
			break;
		case selectedField.MINUTE:
			selected = selectedField.HOUR;
			break;
		case selectedField.SECOND:
			selected = selectedField.MINUTE;
			break;
		case selectedField.ZOOM:
			selected = selectedField.SECOND;
			break;
		}
	}
	
	public void RightPress() {
		switch(selected) {
		case selectedField.YEAR:
			selected = selectedField.MONTH;
			break;
		case selectedField.MONTH:
			selected = selectedField.DAY;
			break;
		case selectedField.DAY:
			selected = selectedField.HOUR;
			break;
		case selectedField.HOUR:
			selected = selectedField.MINUTE;
			break;
		case selectedField.MINUTE:
			selected = selectedField.SECOND;
			break;
		case selectedField.SECOND:
			selected = selectedField.ZOOM;
			break;
		// ZOOM is the rightmost field, so Right does nothing there.
		case selectedField.ZOOM:
			break;
		}
	}
	
	/* METHODS FOR MAKING CHANGES TO THE ZOOM LEVEL. ZOOM LEVEL ALSO SAVED IN MEMORY OF GUNCONTROLLER */
	
	public void SetZoomLevel(int level) {
		if(level < 1) level = 1;
		// The panel caps zoom at 10, while GunController only enforces the lower bound of 1.
		if(level > 10) level = 10;
		gun.SetZoomLevel(level);
	}
	
	public int GetZoomLevel() {
		return gun.GetZoomLevel();
	}
	
	/* PRINTS IT ALL TO THE OVERLAY */
	
	public void OnGUI() {
		printTimeInfo ();
		printDistanceInfo();
		printZoomInfo();
	}
}
