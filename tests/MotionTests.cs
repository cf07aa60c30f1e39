/*
 * Builds each script's objects by hand, sets its public fields, then steps frames and checks
 * transforms, GUI lines, log lines and statics. Add reuses an object that already has the given
 * name, so several components can share one object. Touch feeds one moved touch and runs a frame,
 * and Near compares vectors to within 0.01. Where results are worked out below, one frame is taken
 * as 0.02 s, which is what the asserted values imply. Tests that swap ResourcesFolder for a banner
 * restore it in finally.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Camera, motion and effect scripts, each added to a scene as the host's add/set does, then run frame by frame.
public class MotionTests : Scene
{
	static T Add<T>(string name) where T : Component
	{
		// Add looks the name up first, so two calls with one name put both components on the same
		// object, such as Renderer and then RotatorScript on Ball.
		return (Player.Find(name) ?? new GameObject(name)).AddComponent<T>();
	}

	static void Touch(float x, float y, float dx, float dy)
	{
		// Touch positions count y from the bottom of the screen. The wheel and pad tests convert
		// from GUI coordinates with Screen.height - y.
		Player.Touches(new Touch(new Vector2(x, y), new Vector2(dx, dy), TouchPhase.Moved));
		Frames();
	}

	static void Near(Vector3 want, Vector3 got)
	{
		Assert.True(Vector3.Distance(want, got) < 0.01f, want + " != " + got);
	}

	static Vector3[] Spheres()
	{
		// The preview test indexes this result by sphere number.
		return Object.FindObjectsOfType(typeof(GameObject)).Cast<GameObject>().Where(go => go.name == "Sphere(Clone)").Select(go => go.transform.position).ToArray();
	}

	// A host for Interface.RepeatButton, as an interface script's OnGUI calls it.
	class Pad : MonoBehaviour
	{
		public bool held;

		void OnGUI()
		{
			// The rectangle spans x 20 to 120 and GUI y 300 to 400. A hold at (70, 350) is inside
			// it, and a touch at GUI y 250 is not.
			held = Interface.RepeatButton(new Rect(20, 300, 100, 100), null);
		}
	}

	[Fact]
	public void MouseOrbitTurnsAndZoomsAroundTheTargetInGameOnly()
	{
		Add<UserInterface>("Interface");
		Add<Camera>("Cam");
		MouseOrbit orbit = Add<MouseOrbit>("Cam");
		// The target sits at the origin, so the camera's position magnitude is its distance from
		// the horse.
		orbit.target = new GameObject("Horse").transform;
		orbit.WorkOnPC = true;
		orbit.cameraSpeed = 50;
		Frames();
		// A drag of 10 to the right turns the yaw to 8 degrees. Mouse Y at -300 then pitches the
		// camera to 80 degrees, and the camera stays 4 units back along its view.
		Touch(400, 200, 10, 0);
		Assert.Equal(8, orbit.transform.eulerAngles.y, 2);
		Player.HoldMouse(400, 200);
		Player.Axis("Mouse Y", -300);
		Frames();
		Assert.Equal(80, orbit.transform.eulerAngles.x, 2);
		Near(orbit.transform.rotation * new Vector3(0, 0, -4), orbit.transform.position);
		Player.Axis("Mouse ScrollWheel", -1);
		Frames();
		Assert.Equal(2, orbit.transform.position.magnitude, 3);
		// a pinch, held within maxDistance on its own frame
		Player.Touches(new Touch(new Vector2(300, 200), new Vector2(-10, 0), TouchPhase.Moved), new Touch(new Vector2(500, 200), new Vector2(10, 0), TouchPhase.Moved));
		Frames();
		Assert.Equal(4, orbit.transform.position.magnitude, 3);
		// After Escape, scrolling and dragging leave the camera's position and yaw where they
		// were.
		Player.Key(KeyCode.Escape);
		Frames();
		Vector3 at = orbit.transform.position;
		Player.Axis("Mouse ScrollWheel", -1);
		Touch(400, 200, 50, 50);
		Assert.Equal(at, orbit.transform.position);
		Assert.Equal(8, orbit.transform.eulerAngles.y, 2);
	}

	[Fact]
	public void SmoothFollowKeepsBehindAndAboveAndSmoothFollow2DFollowsXY()
	{
		Transform horse = new GameObject("Horse").transform;
		horse.position = new Vector3(2, 1, 0);
		horse.eulerAngles = new Vector3(0, 90, 0);
		SmoothFollow follow = Add<SmoothFollow>("Cam");
		follow.Target = horse;
		SmoothFollow2D flat = Add<SmoothFollow2D>("Cam2");
		flat.target = horse;
		flat.damperX = flat.damperY = 0.3f;
		flat.transform.position = new Vector3(0, 0, -10);
		Frames();
		// After one frame both cameras have only partly moved, because each one is damped.
		Assert.True(follow.transform.position.y < 1 && flat.transform.position.x < 1);
		Frames(300);
		// Behind a horse at (2, 1, 0) that faces +x, the camera settles 10 units back and 5 units
		// up, at (-8, 6, 0), and looks at the horse.
		Near(new Vector3(-8, 6, 0), follow.transform.position);
		Near((horse.position - follow.transform.position).normalized, follow.transform.rotation * Vector3.forward);
		// The 2D follower takes only x and y from the target and keeps its own z of -10.
		Near(new Vector3(2, 1, -10), flat.transform.position);
	}

	[Fact]
	public void CameraRotatorRocksOnceEachWayThenStopsLevel()
	{
		CameraRotator rotator = Add<CameraRotator>("Cam");
		rotator.Speed = 50;
		rotator.Angle = 5;
		Frames();
		// The rock starts only when a Rotate message arrives, not when the component is added.
		rotator.gameObject.SendMessage("Rotate");
		float min = 0, max = 0;
		for (int i = 0; i < 60; i++)
		{
			Frames();
			// DeltaAngle maps the 0 to 360 Euler angle to the range -180 to 180, so a tilt of 355
			// reads as -5.
			float z = Mathf.DeltaAngle(0, rotator.transform.eulerAngles.z);
			min = Mathf.Min(min, z);
			max = Mathf.Max(max, z);
		}
		Assert.Equal(1, Player.Log.Count(line => line == "Handheld.Vibrate"));
		Assert.InRange(min, -6.5f, -5);
		Assert.InRange(max, 5, 6.5f);
		Assert.InRange(Mathf.DeltaAngle(0, rotator.transform.eulerAngles.z), -1, 1);
	}

	[Fact]
	public void RotatorsTurnAboutTheirPositionBoundsCentreOrRotatePoint()
	{
		RotatorScript spin = Add<RotatorScript>("Box");
		spin.Speed = 90;
		spin.transform.position = new Vector3(1, 0, 0);
		Add<Renderer>("Ball");
		RotatorScript ball = Add<RotatorScript>("Ball");
		ball.BoundsCenterMode = true;
		ball.RotateVector = new Vector3(0, 0, 1);
		ball.Speed = 45;
		RotateAroundScript moon = Add<RotateAroundScript>("Moon");
		moon.RotatePoint = new GameObject("Earth").transform;
		moon.transform.position = new Vector3(5, 0, 0);
		moon.Speed = 90;
		Frames(50);
		// The box turns about its own position, so it stays at (1, 0, 0). Fifty frames at a speed
		// of 90 make one second, which gives 90 degrees.
		Near(new Vector3(1, 0, 0), spin.transform.position);
		Assert.Equal(90, spin.transform.eulerAngles.y, 2);
		Assert.Equal(45, ball.transform.eulerAngles.z, 2);
		// A quarter turn about Earth, at the origin, takes the moon from (5, 0, 0) to (0, 0, -5).
		Near(new Vector3(0, 0, -5), moon.transform.position);
	}

	[Fact]
	public void SplineMovePreviewKeepsSpheresOnTheArcAsTargetAndStartMove()
	{
		GameObject sphere = new GameObject("Sphere");
		Player.MakePrefab(sphere);
		SplineMove arc = Add<SplineMove>("Arc");
		arc.start = new GameObject("Hand").transform;
		arc.target = new GameObject("Horse").transform;
		arc.target.position = new Vector3(10, 0, 0);
		arc.SpheresCount = 4;
		arc.spherePrefab = sphere;
		Frames();
		arc.ShowPreview();
		Frames();
		// Sphere 0 sits on the start and sphere 2 on the middle, raised by a quarter of the span.
		// Points 10 apart give a height of 2.5, and points 20 apart give 5.
		Near(new Vector3(5, 2.5f, 0), Spheres()[2]);
		arc.target.position = new Vector3(20, 0, 0);
		Frames();
		Near(new Vector3(10, 5, 0), Spheres()[2]);
		// the arc is raised above the middle of the start and the target, wherever the script's object is
		arc.start.position = new Vector3(10, 0, 0);
		Frames();
		Near(new Vector3(10, 0, 0), Spheres()[0]);
		Near(new Vector3(15, 2.5f, 0), Spheres()[2]);
		arc.HidePreview();
		// After HidePreview, every sphere still found sits at (-9999, -9999, -9999).
		Assert.All(Spheres(), p => Near(new Vector3(-9999, -9999, -9999), p));
	}

	[Fact]
	public void FadeInBlackScreenClearsInTheFirstSeconds()
	{
		FadeIn fade = Add<FadeIn>("Fade");
		Frames();
		Rect screen = Interface.FullScreen;
		// The black texture is drawn over Interface.FullScreen.
		Assert.EndsWith("(" + screen.x + ", " + screen.y + ", " + screen.width + ", " + screen.height + ")", Gui("texture"));
		// The texture is private, so reflection reads it to check its alpha.
		Texture2D black = (Texture2D)typeof(FadeIn).GetField("black", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(fade);
		Assert.True(black.GetPixel(0, 0).a > 0.98f);
		Frames(100);
		Assert.True(black.GetPixel(0, 0).a < 0.01f);
		Frames(50);
		Assert.Null(Gui("texture"));
	}

	[Fact]
	public void TextBlinkerFadesThenIsDestroyedAndLifetimeDestroyerEnds()
	{
		TextBlinker blink = Add<TextBlinker>("Blink");
		blink.Text = "Well done";
		blink.TextRect = new Rect(100, 100, 300, 50);
		blink.Speed = 2;
		Add<LifetimeDestroyer>("Smoke").LifeTime = 0.5f;
		Frames();
		Assert.Equal("label \"Well done\" (100, 100, 300, 50)", Gui("label"));
		// At a speed of 2, one frame of 0.02 s takes the alpha from 1 to 0.96.
		Assert.Equal(0.96f, blink.Style.normal.textColor.a, 3);
		Frames(24);
		// A lifetime of 0.5 s is 25 frames, so Smoke is still present after 25 frames and gone
		// after 27.
		Assert.NotNull(Player.Find("Smoke"));
		Assert.NotNull(Gui("label"));
		Frames(2);
		Assert.Null(Player.Find("Smoke"));
		Frames(2);
		Assert.Null(Player.Find("Blink"));
	}

	[Fact]
	public void ScoresTextRisesWithItsChildThenDiesAndBackTextShadows()
	{
		ScoresTextScript score = Add<ScoresTextScript>("Score");
		score.Scores = 15;
		score.Speed = 2;
		score.Lifetime = 1;
		ScoresTextScript child = Add<ScoresTextScript>("Shade");
		child.transform.parent = score.transform;
		ScoresTextScript loss = Add<ScoresTextScript>("Loss");
		loss.Scores = -3;
		GUIText text = Add<GUIText>("Text");
		text.text = "Hello";
		text.fontSize = 30;
		GUIText back = Add<GUIText>("Back");
		back.transform.parent = text.transform;
		Add<BackTextMaker>("Text");
		Frames();
		// Positive scores get a leading plus sign. A child reads its scores from its parent, so it
		// shows +15.
		Assert.Equal("+15", score.guiText.text);
		Assert.Equal("+15", child.guiText.text);
		Assert.Equal("-3", loss.guiText.text);
		// A speed of 2 raises the child 0.04 in one frame.
		Assert.Equal(0.04f, child.transform.position.y, 4);
		// The back text copies its parent's text and font size and is drawn in black.
		Assert.True(back.text == "Hello" && back.fontSize == 30 && back.color == Color.black);
		Frames(51);
		// A lifetime of 1 s is over after 52 frames, and the child goes with its parent.
		Assert.Null(Player.Find("Score"));
		Assert.Null(Player.Find("Shade"));
	}

	[Fact]
	public void WaterScrollsItsTextureEachPhysicsStep()
	{
		Add<Renderer>("Water");
		Add<WaterSimpleScript>("Water").offestValue = new Vector2(0.01f, 0.5f);
		Frames(10);
		// Ten physics steps each add the full offset value: 10 × (0.01, 0.5) gives (0.1, 5).
		Near(new Vector2(0.1f, 5), Player.Find("Water").GetComponent<Renderer>().material.mainTextureOffset);
	}

	[Fact]
	public void RotateDrawsTheNeedleTurnedByValueAndNoneOutsideZeroToOne()
	{
		Rotate gauge = Add<Rotate>("Gauge");
		gauge.backgroundTexture = (Texture2D)Player.Asset("Images/Interface/UI/CenterPart", typeof(Texture2D));
		gauge.rotatingObjectTexture = (Texture2D)Player.Asset("Images/Interface/UI/BTButton", typeof(Texture2D));
		gauge.mainRect = new Rect(100, 100, 200, 40);
		gauge.backgroundRect = new Rect(80, 80, 240, 80);
		gauge.rotateOffset = new Vector2(0, 10);
		gauge.minAngle = -90;
		gauge.maxAngle = 90;
		gauge.currentValue = 0.25f;
		Frames();
		Assert.Equal("texture CenterPart (80, 80, 240, 80)", Gui("texture C"));
		// A value of 0.25 between -90 and 90 gives -90 + 0.25 × 180 = -45. The pivot is the centre
		// of mainRect, (200, 120), moved by rotateOffset to (200, 130).
		Assert.Equal("texture BTButton (100, 100, 200, 40) angle -45 about (200, 130)", Gui("texture B"));
		gauge.currentValue = 1.5f;
		Frames();
		Assert.NotNull(Gui("texture C"));
		// A value outside 0 to 1 hides the needle, but the background is still drawn.
		Assert.Null(Gui("texture B"));
	}

	[Fact]
	public void SteeringWheelTurnsWithTouchesOnItAndEasesBack()
	{
		SteeringWheel.Angle = 0;
		SteeringWheel wheel = Add<SteeringWheel>("Wheel");
		wheel.texture = (Texture2D)Player.Asset("Images/Interface/UI/BTButton", typeof(Texture2D));
		Frames();
		Rect r = wheel.position;
		// The wheel's GUI centre is turned into touch coordinates, which count from the bottom of
		// the screen.
		float x = r.center.x, y = Screen.height - r.center.y;
		Touch(x, y + 50, 10, 0);
		// A drag of 10 above the centre adds 10 degrees.
		Assert.Equal(10, SteeringWheel.Angle);
		Touch(x, y + r.height / 2 + 10, 10, 0);
		// Touches outside the wheel, below it or to its right, leave the angle unchanged.
		Touch(x + r.width, y, 10, 0);
		Assert.Equal(10, SteeringWheel.Angle);
		Touch(x - 50, y, 0, 10);
		Assert.Equal(string.Format("texture BTButton ({0}, {1}, {2}, {3}) angle 20 about ({4}, {5})", r.x, r.y, r.width, r.height, x, r.center.y), Gui("texture"));
		// Below the centre, a drag to the right turns the wheel back by 10.
		Touch(x, y - 50, 10, 0);
		Assert.Equal(10, SteeringWheel.Angle);
		SteeringWheel.Angle = 715;
		Touch(x, y + 50, 10, 0);
		Assert.Equal(715, SteeringWheel.Angle);
		// With no touches the wheel eases back toward 0.
		Frames(400);
		Assert.InRange(SteeringWheel.Angle, 0, 1);
	}

	[Fact]
	public void RepeatButtonHeldByMouseOrByATouchOnItWithABanner()
	{
		string shipped = Player.ResourcesFolder, folder = Path.Combine(Path.GetTempPath(), "motion-banner");
		Directory.CreateDirectory(folder);
		File.WriteAllText(Path.Combine(folder, "banner.txt"), "true");
		Player.ResourcesFolder = folder;
		// Reinit runs after the folder swap, so the banner setting from banner.txt applies to the
		// pad.
		Interface.Reinit();
		try
		{
			Pad pad = Add<Pad>("Pad");
			Player.HoldMouse(70, 350);
			Frames();
			Assert.True(pad.held);
			Touch(70, Screen.height - 350, 0, 0);
			Assert.True(pad.held);
			Touch(70, Screen.height - 250, 0, 0);
			Assert.False(pad.held);
		}
		finally
		{
			Player.ResourcesFolder = shipped;
			Interface.Reinit();
		}
	}
}
