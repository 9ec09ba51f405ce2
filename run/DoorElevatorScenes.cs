// The start's scenes for J6's elevators: only the objects and inspector values their scripts read.
// The tree elevator joins "Forest Scene 4" (its base), "Forest Scene 7" (underground) and "Forest Scene 9" (its top).
// The volcano's top elevator in "Island Volcano Climb 1" rides down into the inside elevator's shaft, whose stops lead
// to "Island Volcano Inside 1 Door 1".."Door 4" and whose top leads back up to the climb.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	public const string Forest4 = "Forest Scene 4", Forest7 = "Forest Scene 7", VolcanoClimb = "Island Volcano Climb 1", VolcanoInside = "Volcano Inside Elevator";

	/// <summary>The scenes behind the inside elevator's four stops, top to bottom.</summary>
	static readonly string[] VolcanoInsideDoors = Enumerable.Range(1, 4).Select(i => "Island Volcano Inside 1 Door " + i).ToArray();

	/// <summary>The inside elevator's heights: the top exit [1], the stops [2]..[5], the rock bottom [6].</summary>
	static readonly float[] VolcanoInsideHeights = { 20, 16, 12, 8, 4, 0 };

	static void RegisterDoorElevatorScenes()
	{
		Host.RegisterScene(Forest4, () => TreeElevator(Room(new Vector3(0, 1, 0)), Forest4));
		Host.RegisterScene(Forest7, () => TreeElevator(Room(new Vector3(0, 1, 0)), Forest7));
		Host.RegisterScene(VolcanoClimb, BuildVolcanoClimb);
		Host.RegisterScene(VolcanoInside, BuildVolcanoInside);
		foreach (string door in VolcanoInsideDoors)
		{
			Host.RegisterScene(door, () => { Room(new Vector3(0, 1, 0)); Door("Elevator Door", new Vector3(0, 1, 0), EnterableDoorScript.DoorTypes.PressAndEnter, VolcanoInside); });
		}
		Watches.Add(TreeElevatorWatch);
		// the volcano's elevators once their Start has run (it fills Sounders)
		Watches.Add(() => GameObject.Find("Top Elevator Manager")?.GetComponent<VolcanoTopElevManager>() is VolcanoTopElevManager top && top.Sounders != null
			? "top elevator " + (top.enabled ? top.CurrState.ToString() : "off") : null);
		Watches.Add(() => Object.FindObjectOfType<VolcanoInsideElevManager>() is VolcanoInsideElevManager inside && inside.Sounders != null
			? "inside elevator " + inside.MoveState + " at " + inside.CurrStop + (inside.MoveState == VolcanoInsideElevManager.MovingStaters.Idling ? "" : " to " + inside.TargetStop)
				+ (inside.UpSwitch.activeSelf ? ", Up" : "") + (inside.DownSwitch.activeSelf ? ", Down" : "") : null);
	}

	/// <summary>The tree elevator's state off Idle, and the floor its panel shows selected.</summary>
	static string TreeElevatorWatch()
	{
		var lift = Object.FindObjectOfType<TreeElevatorUseScript>();
		if (lift == null || lift.CurrElevState == TreeElevatorUseScript.ElevatorStates.Idle) return null;
		GuiDraw selected = Host.Drawn.FirstOrDefault(d => d.Image == lift.SelecFloorIcon);
		string floor = selected == null ? "" : selected.Position.y == lift.TopButtonRect.y ? ", Top selected" : selected.Position.y == lift.BaseButtonRect.y ? ", Base selected" : ", Undeground selected";
		return "tree elevator " + lift.CurrElevState + " at " + lift.CurrFloor + floor;
	}

	/// <summary>
	/// The tree elevator at x = -4 (joystick button 2 in it opens its panel, Y axis picks a floor, joystick button 0
	/// rides); who rides it from one of the other two scenes arrives in it. Before the Moth Queen is beaten it says
	/// "Not Working.".
	/// </summary>
	static void TreeElevator(ScenePlayerSpawner spawner, string here)
	{
		string[] others = new[] { Forest4, Forest7, Forest9 }.Where(s => s != here).ToArray();
		spawner.Scene1Alternative = others[0];
		spawner.Scene2Alternative = others[1];
		spawner.SpawnPosition1 = spawner.SpawnPosition2 = new Vector3(-4, 1, 0);
		spawner.SpawnPoint1Right = spawner.SpawnPoint2Right = true;

		GameObject go = Obj("Tree Elevator", null, new Vector3(-4, 1, 0));
		Box(go, new Vector3(2, 2, 2), true);
		go.AddComponent<AudioSource>();
		var lift = go.AddComponent<TreeElevatorUseScript>();
		lift.ActionIcon = Obj("Tree Elevator Icon", null, new Vector3(-4, 2.5f, 0), go);
		lift.Filter = lift.BG = Blank;
		lift.SelecFloorIcon = Resources.Load<Texture2D>("Selected Floor");
		lift.CurrFloorIcon = Resources.Load<Texture2D>("Current Floor");
		lift.NonSelectedIcon = Resources.Load<Texture2D>("Other Floor");
		lift.PanelRect = new Rect(412, 184, 200, 400);
		lift.TopButtonRect = new Rect(462, 234, 100, 80);
		lift.BaseButtonRect = new Rect(462, 344, 100, 80);
		lift.UnderButtonRect = new Rect(462, 454, 100, 80);
		lift.OutOfOrderRect = new Rect(362, 300, 300, 100);
		lift.TextRect = new Rect(382, 330, 260, 40);
		lift.GuiSkinner = new GUISkin { customStyles = new[] { new GUIStyle { name = "Notify" } } };
		lift.TintonSound = lift.ConsoleOpenSound = lift.ConsoleCloseSound = lift.SelectionSwitchSound = lift.ButtonPressSound = lift.ClosingSound = Silence;
		// the notice drops in from 300 above over 0.3 s, and leaves the same way
		lift.BounceCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0));
		lift.BounceTime = 0.3f;
		lift.BounceOffset = -300;
	}

	/// <summary>
	/// The top of the volcano's climb: a ledge (its top at 4) to x = 2, and beside it the top elevator's car in a shaft.
	/// Once Salserissimo is beaten, joystick button 2 in the car rides it down to 0.2, where the shaft's bottom takes the
	/// player into the inside elevator. Who comes up from the inside elevator arrives in the car.
	/// </summary>
	static void BuildVolcanoClimb()
	{
		ScenePlayerSpawner spawner = Room(new Vector3(-4, 5, 0));
		spawner.Scene1Alternative = VolcanoInside;
		spawner.SpawnPosition1 = new Vector3(3.5f, 5, 0);
		spawner.SpawnPoint1Right = false;
		Box(Obj("Ledge", null, new Vector3(-4, 2, 0)), new Vector3(12, 4, 4), false);
		Box(Obj("Shaft Wall", null, new Vector3(6.5f, 2, 0)), new Vector3(3, 4, 4), false);
		// reached by the player's feet once the car is down to 0.3
		GameObject bottom = Obj("Shaft Bottom", null, new Vector3(3.5f, 0, 0));
		Box(bottom, new Vector3(2.5f, 0.6f, 4), true);
		bottom.AddComponent<BoxSceneSwitcher>().NextScene = VolcanoInside;

		GameObject car = Obj("Top Elevator", null, new Vector3(3.5f, 4, 0));
		Box(Obj("Top Elevator Floor", null, new Vector3(3.5f, 3.8f, 0), car), new Vector3(3, 0.4f, 4), false);
		car.AddComponent<tk2dSprite>();
		car.AddComponent<AudioSource>();
		GameObject go = Obj("Top Elevator Manager", null, new Vector3(3.5f, 5, 0), car);
		Box(go, new Vector3(2, 2, 2), true);
		var top = go.AddComponent<VolcanoTopElevManager>();
		top.SalseroDefeatedPref = new PrefsBuilderScript("SalserissimoDefeated", 1);
		top.ActionIcon = Obj("Top Elevator Icon", null, new Vector3(3.5f, 6.5f, 0), go);
		top.ElevatorObj = car;
		top.Lighter = Obj("Volcano Light", null, new Vector3(0, 10, 0)).AddComponent<Light>();
		// top 4, bottom 0.2, 2 a second, the light dimmed to 0.3 below, a start after 0.5 s
		top.Values = Vals(4, 0.2f, 2, 0.3f, 0, 0.5f);
		top.ButtonSound = top.StartSound = top.MovingSound = top.ArrivingSound = Silence;
		top.Dusters = new tk2dSpriteAnimator[0];
	}

	/// <summary>
	/// The inside elevator's shaft: the car at x = 0 stops at the heights VolcanoInsideHeights gives, by where the player
	/// came from; on it the Up switch (x = -1.3) and the Down switch (x = 1.3), joystick button 2 at one. At each of the
	/// four stops a landing to the right leads through its door (x = 6) to that stop's scene; the rock bottom opens on
	/// both sides; above the top exit the shaft leads up to the climb.
	/// </summary>
	static void BuildVolcanoInside()
	{
		ScenePlayerSpawner spawner = Room(new Vector3(-6, 1, 0));
		spawner.Scene1Alternative = VolcanoClimb;
		spawner.SpawnPosition1 = new Vector3(0, VolcanoInsideHeights[0] + 1, 0);
		spawner.SpawnPoint1Right = true;
		for (int i = 1; i <= 4; i++)
		{
			float y = VolcanoInsideHeights[i];
			Box(Obj("Landing " + i, null, new Vector3(6.5f, y - 0.5f, 0)), new Vector3(8, 1, 4), false);
			Door("Door " + i, new Vector3(6, y + 1, 0), EnterableDoorScript.DoorTypes.PressAndEnter, VolcanoInsideDoors[i - 1]);
		}
		spawner.Scene2Alternative = VolcanoInsideDoors[0];
		spawner.Scene3Alternative = VolcanoInsideDoors[1];
		spawner.Scene4Alternative = VolcanoInsideDoors[2];
		spawner.Scene5Alternative = VolcanoInsideDoors[3];
		spawner.SpawnPosition2 = new Vector3(6, VolcanoInsideHeights[1] + 1, 0);
		spawner.SpawnPosition3 = new Vector3(6, VolcanoInsideHeights[2] + 1, 0);
		spawner.SpawnPosition4 = new Vector3(6, VolcanoInsideHeights[3] + 1, 0);
		spawner.SpawnPosition5 = new Vector3(6, VolcanoInsideHeights[4] + 1, 0);
		GameObject exit = Obj("Shaft Top", null, new Vector3(0, VolcanoInsideHeights[0] + 3, 0));
		Box(exit, new Vector3(4, 1, 4), true);
		exit.AddComponent<BoxSceneSwitcher>().NextScene = VolcanoClimb;

		GameObject car = Obj("Inside Elevator", null, new Vector3(0, 0, 0));
		car.AddComponent<tk2dSprite>();
		car.AddComponent<AudioSource>();
		Box(Obj("Inside Elevator Floor", null, new Vector3(0, -0.2f, 0), car), new Vector3(4, 0.4f, 4), false);
		var manager = Obj("Inside Elevator Manager").AddComponent<VolcanoInsideElevManager>();
		manager.ElevatorObj = car;
		// the railings: closed, a wall at each side; open, a sill over the gap to the landing
		manager.VarandaClosedL = Box(Obj("Railing Closed L", null, new Vector3(-2.1f, 1.25f, 0), car), new Vector3(0.2f, 2.5f, 4), false);
		manager.VarandaClosedR = Box(Obj("Railing Closed R", null, new Vector3(2.1f, 1.25f, 0), car), new Vector3(0.2f, 2.5f, 4), false);
		manager.VarandaOpenL = Box(Obj("Railing Open L", null, new Vector3(-2.35f, -0.2f, 0), car), new Vector3(0.7f, 0.4f, 4), false);
		manager.VarandaOpenR = Box(Obj("Railing Open R", null, new Vector3(2.35f, -0.2f, 0), car), new Vector3(0.7f, 0.4f, 4), false);
		manager.UpSwitch = ElevatorSwitch("Up Switch", -1.3f, car, manager, VolcanoInsideElevSwitchScr.Directions.Upper);
		manager.DownSwitch = ElevatorSwitch("Down Switch", 1.3f, car, manager, VolcanoInsideElevSwitchScr.Directions.Downer);
		// 2 a second (a stop passed by no more than a step the player walks over), the heights, a start 0.5 s after a press
		manager.Vals = Vals(new[] { 2f }.Concat(VolcanoInsideHeights).Concat(new[] { 0.5f }).ToArray());
		manager.Dusters = new tk2dSpriteAnimator[0];
		manager.SoundClips = Clips(4);
	}

	static GameObject ElevatorSwitch(string name, float x, GameObject car, VolcanoInsideElevManager manager, VolcanoInsideElevSwitchScr.Directions direction)
	{
		GameObject go = Obj(name, null, new Vector3(x, 1, 0), car);
		Box(go, new Vector3(0.8f, 2, 4), true).gameObject.layer = IgnoreRaycast;
		var press = go.AddComponent<VolcanoInsideElevSwitchScr>();
		press.Manager = manager;
		press.Direction = direction;
		return go;
	}
}
