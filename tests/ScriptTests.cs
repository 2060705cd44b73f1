using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in keeps its state in statics.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ScriptTests {
	/// <summary>
	/// xUnit makes a new instance per test, so each test starts from a newly built scene.
	/// </summary>
	GunController gun = Scene.Build(1920, 1080, 100);

	Transform Camera => gun.transform.Find("Main Camera");
	Renderer RifleModel => gun.Gun.Find("Armature").Find("Group").renderer;
	static GUITexture Reticle => (GUITexture) GameObject.Find("Reticle").GetComponent(typeof(GUITexture));
	static TimePanel Panel => (TimePanel) GameObject.Find("Scope Info").GetComponent(typeof(TimePanel));
	static DossierScript Dossier => (DossierScript) GameObject.Find("Dossier").GetComponent(typeof(DossierScript));

	// Runs frames of 0.1 s as the start program does, with a button held throughout and the scroll
	// and click on the first frame; returns what the frames printed.
	static string Frame(string held = null, float scroll = 0, Vector2? click = null, int frames = 1) {
		StringWriter screen = new StringWriter();
		Console.SetOut(screen);
		for (int i = 0; i < frames; i++) {
			// Each frame gets a new axis table, so the scroll counts only on the first frame.
			Input.SetFrame(held == null ? new string[0] : new[] { held }, new Dictionary<string, float> { ["Mouse ScrollWheel"] = i == 0 ? scroll : 0 }, i == 0 ? click : null);
			Engine.Frame(0.1f);
		}
		return screen.ToString();
	}

	// Holds a button for one frame, then releases it.
	static string Press(string button) {
		string screen = Frame(button);
		// The release frame lets the next Press register as a new button-down, which compares
		// against the frame before.
		Frame();
		return screen;
	}

	static void Raise() {
		Press("Fire2");
		// Five frames of 0.1 s cover the 0.5 s Bring_Up clip.
		Frame(frames: 5);
	}

	void AssertView(float fieldOfView, float sensitivity) {
		Assert.Equal(fieldOfView, Camera.camera.fieldOfView, 4);
		Assert.Equal(sensitivity, ((MouseLook) gun.GetComponent("MouseLook")).sensitivityX, 4);
		Assert.Equal(sensitivity, ((MouseLook) Camera.GetComponent("MouseLook")).sensitivityY, 4);
	}

	[Fact]
	public void StartLocksTheCursorFindsTheRifleModelAndCentresTheReticle() {
		// Engine.Reset leaves Screen alone, so clearing the lock first shows that Build sets it.
		Screen.lockCursor = false;
		gun = Scene.Build(1920, 1080, 100);
		Assert.True(Screen.lockCursor);
		Assert.Same(RifleModel.transform, typeof(GunController).GetField("Group", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(gun));
		// A square as wide as the screen, centred: (1080 - 1920) / 2 = -420.
		Assert.Equal(new Rect(0, -420, 1920, 1920), Reticle.pixelInset);
	}

	[Fact]
	public void Fire2RaisesTheRifleIntoTheScopeAfterTheClipAndLowersIt() {
		Frame("Fire2");
		Assert.Equal("Bring_Up", gun.Gun.animation.played);
		// A second click while the rifle comes up is ignored, so the next one lowers it.
		Frame();
		Press("Fire2");
		Assert.False(Reticle.enabled || Panel.enabled);
		Assert.True(RifleModel.enabled);
		Frame(frames: 5);
		Assert.True(Reticle.enabled && Panel.enabled);
		Assert.False(RifleModel.enabled);
		AssertView(60, 1);

		Frame("Fire2");
		Assert.Equal("Put_Away", gun.Gun.animation.played);
		Assert.False(Reticle.enabled || Panel.enabled);
		Assert.True(RifleModel.enabled);
	}

	[Fact]
	public void ZoomHalvesTheViewPerLevelWithinOneToTenAndWaitsWhileLowered() {
		Raise();
		Frame(scroll: 1);
		AssertView(30, 0.5f);
		// Twelve scrolls run past the nine needed, so the level must stop at 10, where 60 is
		// halved nine times: 60 / 512.
		for (int i = 0; i < 12; i++) Frame(scroll: 1);
		Assert.Equal(10, gun.GetZoomLevel());
		AssertView(60 / 512f, 1 / 512f);
		for (int i = 0; i < 12; i++) Frame(scroll: -1);
		Assert.Equal(1, gun.GetZoomLevel());

		Frame(scroll: 1);
		Press("Fire2");
		AssertView(60, 1);
		// Setting level 3 while lowered leaves the view alone; after raising it is 60 / 4 = 15.
		Panel.SetZoomLevel(3);
		AssertView(60, 1);
		Raise();
		AssertView(15, 0.25f);
	}

	[Fact]
	public void Fire1LogsTheTargetHitPastTheRifleModel() {
		// The rifle model's sphere is nearer, but layer 8 is skipped, so the target's surface at
		// 100 is hit.
		Assert.Contains("Log: Hit Target at 100", Frame("Fire1"));
	}

	[Fact]
	public void TimePanelSelectsAndChangesFieldsAndRepeatsAHeldPress() {
		Raise();
		DateTime start = new DateTime(2024, 1, 31, 10, 20, 30);
		Panel.time = start;
		Assert.Contains("\"2024 /\" SELECTED", Press("Time Left"));
		Press("Time Right");
		Press("Time Up");
		// Moving the month ahead from the 31st clamps the day to the shorter month, and moving
		// back keeps the clamped day.
		Assert.Equal(new DateTime(2024, 2, 29, 10, 20, 30), Panel.time);
		Press("Time Down");
		Assert.Equal(new DateTime(2024, 1, 29, 10, 20, 30), Panel.time);
		for (int i = 0; i < 6; i++) Press("Time Right");
		Assert.Contains("\"x1\" SELECTED", Frame());
		Press("Time Up");
		Assert.Equal(2, gun.GetZoomLevel());

		Press("Time Left");
		Panel.time = start;
		// Holding Up for nine frames steps once; eleven more frames of the same hold add two
		// repeats.
		Frame("Time Up", frames: 9);
		Assert.Equal(start.AddSeconds(1), Panel.time);
		Frame("Time Up", frames: 11);
		Assert.Equal(start.AddSeconds(3), Panel.time);
		Frame();
		Frame("Time Up", frames: 9);
		Assert.Equal(start.AddSeconds(4), Panel.time);
	}

	[Fact]
	public void PanelShowsTheRangeInWholeUnitsOrZeroPastTenThousand() {
		gun = Scene.Build(1920, 1080, 100.7f);
		Raise();
		// 100.7 must show as 100, cut to whole units.
		Assert.Contains("\"DIST: 100\"", Frame());
		gun = Scene.Build(1920, 1080, 20000);
		Raise();
		Assert.Contains("\"DIST: 0\"", Frame());
	}

	[Fact]
	public void DossierOpensShutsAndItsButtonsPageThroughTheImages() {
		Vector2 previous = new Vector2(100, 1000), close = new Vector2(900, 1000), next = new Vector2(1700, 1000);
		Assert.Contains("texture 800x600", Press("Dossier"));
		Assert.False(Screen.lockCursor);
		Press("Dossier");
		Assert.True(Screen.lockCursor);
		Assert.DoesNotContain("Next", Frame());

		Press("Dossier");
		Frame(click: previous);
		Assert.Contains("texture 640x480", Frame(click: next));
		Assert.Contains("texture 800x600", Frame(click: close));
		Assert.True(Screen.lockCursor);
		Assert.DoesNotContain("Next", Frame());

		Dossier.ShowImage(99);
		Assert.Contains("texture 640x480", Frame("Dossier"));
		Dossier.images = new Texture[0];
		// Only requires that clicking with no images throws nothing.
		Frame(click: next);
	}
}
