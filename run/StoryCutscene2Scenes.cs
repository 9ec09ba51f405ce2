// J40 cutscenes, the last ones, each in a scene of its own: only the objects and inspector values their scripts read.
using UnityEngine;

public static partial class Scenes
{
	public const string VolcanoTransition = "Volcano Transition", TreeDungeonDoor = "Tree Dungeon Door", DemoTreeText = "Demo Tree Text Scene", DialogEndCutscene = "Cutscene Start Dialog End";

	static void RegisterCutscene2Scenes()
	{
		Host.RegisterScene(VolcanoTransition, BuildVolcanoTransition);
		Watches.Add(() => Object.FindObjectOfType<VolcanoBillboardCutsceneScr>() is VolcanoBillboardCutsceneScr v ? "volcano billboard " + v.CurrState + ", billboard " + v.BillboardObjt.GetComponent<tk2dSprite>().CurrentSprite.name + (v.CutsceneHandy.activeSelf ? ", helper" + (v.HandyBoardObjt.activeSelf ? " with the board" : "") : "") + BoardRide() : null);
		Host.RegisterScene(TreeDungeonDoor, BuildTreeDungeonDoor);
		Host.RegisterScene(DemoTreeText, () => MainCamera());
		Watches.Add(() => Object.FindObjectOfType<DungeonDoorManager>() is DungeonDoorManager d && GameObject.Find("Tree Dungeon Door Cutscene")?.GetComponent<TreeDungeonDoorCutsceneManager>() is TreeDungeonDoorCutsceneManager t ? "tree door cutscene " + (t.enabled ? t.CurrState.ToString() : "over") + ", camera on " + (t.CameraMan.CurrentStates == Character_Follow.CameraStates.FollowingOther ? t.CameraMan.OtherToFollow.name : "the player") + ", door " + d.EnderType + " " + d.CurrState + " to " + d.NextScene : null);
		Host.RegisterScene(DialogEndCutscene, BuildDialogEndCutscene);
		Watches.Add(() => GameObject.Find("Stranger")?.GetComponent<CutsceneStartDialogEnd>() is CutsceneStartDialogEnd c ? "dialog end cutscene " + (c.enabled ? c.StartedDialog ? "talk started" : "waiting" : "done") + ", talk " + (c.GetComponent<DialogScript>().enabled ? "on" : "off") + ", player " + GameObject.FindWithTag("Player")?.GetComponent<Explore_Movement>().Over_State + ", camera on " + (Follower.CurrentStates == Character_Follow.CameraStates.FollowingOther ? Follower.OtherToFollow.name : "the player") : null);
	}

	/// <summary>The player's ride, while it lava-boards.</summary>
	static string BoardRide()
	{
		var player = GameObject.FindWithTag("Player")?.GetComponent<Explore_Movement>();
		return player != null && player.Over_State == Explore_Movement.Player_States.LavaBoarding ? ", player LavaBoarding " + player.SkateDirection : "";
	}

	/// <summary>
	/// The volcano's transition (the scene VolcanoBillboardCutsceneScr's header names): walking left into the trigger
	/// takes the player, who lands and talks; Mr Handy is put away and his cutscene copy flies to the billboard, takes the
	/// board (both billboards show it taken) and brings it to the player; a second talk, and the player rides the lava
	/// board to the left.
	/// </summary>
	static void BuildVolcanoTransition()
	{
		Room(new Vector3(4, 1, 0));
		GameObject man = GameObject.Find("Mr Handy Manager");
		var handy = man.AddComponent<MrHandyManagerScript>();
		handy.AuClips = Clips(2);
		handy.MrHandy = HandyHand("Mr Handy", new Vector3(4, 1.2f, 0), man).gameObject;

		GameObject go = Obj("Volcano Billboard Cutscene", null, new Vector3(1, 1, 0));
		Box(go, new Vector3(1, 2, 2), true);
		var cut = go.AddComponent<VolcanoBillboardCutsceneScr>();
		cut.CutsceneHandy = Obj("Cutscene Mr Handy", null, default);
		cut.CutsceneHandy.AddComponent<tk2dSprite>();
		cut.HandyBoardObjt = Obj("Handy Board", null, default, cut.CutsceneHandy);
		cut.HandyBoardObjt.SetActive(false);
		cut.CutsceneHandy.SetActive(false);
		cut.BillboardObjt = Obj("Billboard", null, new Vector3(-6, 1.5f, 0));
		cut.BillboardObjt.AddComponent<tk2dSprite>().SetSprite("Billboard");
		cut.BillboardObjt2 = Obj("Billboard Back", null, new Vector3(-6, 1.5f, 1));
		cut.BillboardObjt2.AddComponent<tk2dSprite>().SetSprite("Billboard");
		cut.BillBoardPickedSprite = "Billboard Picked";
		cut.DialogObjt = Bubble("Billboard Talk").gameObject;
		cut.Dialogs.Add(Lines("Mr Handy: The lava!", "Masked Kid: No way down."));
		cut.Dialogs.Add(Lines("Mr Handy: Ride this!"));
		// [0] the helper's speed a second, [1] how near it must come
		cut.Values = Vals(6, 0.2f);
	}

	/// <summary>
	/// The tree dungeon's door, where the cutscene plays as the scene starts: the camera holds on the player at the door,
	/// then moves to the grey kid and holds there, then back to the player and holds there; the cutscene pref
	/// (TreeDungeonDoorCutscene) is set and the door fades out and loads its next scene. The ender maker picks how: in the
	/// demo (GameIsDemo 1) straight on to "Demo Tree Text Scene"; with the cutscene pref already set straight on to the
	/// door's scene; else as a door, writing this scene as PastScene.
	/// </summary>
	static void BuildTreeDungeonDoor()
	{
		Room(new Vector3(4, 1, 0));
		GameObject go = Obj("Dungeon Door", null, new Vector3(6, 1.5f, 0));
		Box(go, new Vector3(2, 3, 2), true);
		var door = go.AddComponent<DungeonDoorManager>();
		door.ActionIcon = Obj("Door Icon", null, new Vector3(6, 3.5f, 0), go);
		door.Filter = Blank;
		door.NextScene = GrayKid;
		var ender = go.AddComponent<TreeDungeonDoorEnderMakerSCr>();
		ender.CutscenePref = new PrefsBuilderScript("TreeDungeonDoorCutscene", 1);
		ender.DoorScr = door;

		var cut = Obj("Tree Dungeon Door Cutscene").AddComponent<TreeDungeonDoorCutsceneManager>();
		cut.CutscenePref = new PrefsBuilderScript("TreeDungeonDoorCutscene", 1);
		cut.DoorScr = door;
		cut.GrayKid = Obj("Grey Kid", null, new Vector3(12, 0.5f, 0));
		cut.GrayKid.AddComponent<tk2dSprite>();
		cut.CameraAnchorObjt = Obj("Camera Anchor", null, new Vector3(6, 1.5f, 0));
		cut.CameraMan = Follower;
		// [2] s on the door, [3] s moving to the kid, [4] s held there, [5] s moving to the player, [6] s held there
		cut.Values = Vals(0, 0, 1.5f, 1, 1.5f, 1, 1);
	}

	/// <summary>
	/// A talk whose end starts a cutscene: the stranger's talk (NpcConversationScript, the action button beside him)
	/// moves the camera to each speaker (DialogCameraMoverScr, single use); as the talk ends and gives the player back,
	/// CutsceneStartDialogEnd takes the player again (Interacting) and keeps the camera on the one it follows.
	/// </summary>
	static void BuildDialogEndCutscene()
	{
		Room(new Vector3(0, 1, 0));
		GameObject go = Obj("Stranger", null, new Vector3(3, 0.5f, 0));
		Box(go, new Vector3(2, 1, 2), true);
		go.AddComponent<AudioSource>();
		DialogScript talk = Talker(go);
		talk.BounceTime = 0.3f;
		var chat = go.AddComponent<NpcConversationScript>();
		chat.TalkIcon = Obj("Stranger Icon", null, new Vector3(3, 1.5f, 0), go);
		DialogPrefChooserScript said = Lines("Stranger: Look up there.", "Masked Kid: What?", "Stranger: The tower.");
		said.Dialog = "StrangerDialog1";
		chat.DialogsArray.Add(said);
		go.AddComponent<CutsceneStartDialogEnd>();
		var mover = Obj("Dialog Camera").AddComponent<DialogCameraMoverScr>();
		mover.Dialogger = talk;
		mover.SwitchType = DialogCameraMoverScr.SwitcherTyper.NameBased;
		mover.UseType = DialogCameraMoverScr.Typers.SingleUse;
		mover.Characters.Add(new DialogCameraNamesBldr { Name = "Stranger", MovesTo = true, SwitchObjt = Obj("Tower", null, new Vector3(9, 6, 0)) });
		mover.Characters.Add(new DialogCameraNamesBldr { Name = "Masked Kid", MovesTo = true });
	}
}
