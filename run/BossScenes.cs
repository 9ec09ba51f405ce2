// The start's scenes for J27-J31 Moth Queen, Gray Kid, the Gregorys, Salserissimo, Mr Stitches: only the objects and inspector values their scripts read.
using UnityEngine;

public static partial class Scenes
{
	static void RegisterBossScenes()
	{
		Host.RegisterScene(MothQueen, BuildMothQueen);
		Watches.Add(MothQueenWatch);
		Host.RegisterScene(GrayKid, BuildGrayKid);
		Watches.Add(GrayKidWatch);
	}

	/// <summary>A door (joystick button 2 in front of it) to the given scene.</summary>
	static EnterableDoorScript BossDoor(string name, Vector3 position, string scene, GameObject parent = null)
	{
		GameObject go = Obj(name, null, position, parent);
		Box(go, new Vector3(1.5f, 2, 2), true);
		go.AddComponent<AudioSource>();
		var door = go.AddComponent<EnterableDoorScript>();
		door.LoadScene = scene;
		door.PrefOnUse = new PrefsBuilderScript("", 0);
		door.ActionIcon = Obj(name + " Icon", null, position + Vector3.up * 1.5f, go);
		door.DoorSprites = new string[0];
		door.TransistingObjects = new GameObject[0];
		door.Filter = Blank;
		return door;
	}
}
