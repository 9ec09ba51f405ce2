// J39 level puzzles, last part, a scene each: the relic portrait ("Relic Portrait"); only the objects and inspector
// values their scripts read.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	public const string RelicPortrait = "Relic Portrait";

	/// <summary>The relics as PortraitManagerScript keys them (item id, the portrait's slot), left to right as they lie.</summary>
	static readonly (int id, string name)[] Relics = { (39, "Helmet"), (38, "Amulet"), (37, "Ring"), (40, "Hilt") };

	static void RegisterPuzzle2Scenes()
	{
		Host.RegisterScene(RelicPortrait, BuildRelicPortrait);
		Watches.Add(() => GameObject.Find("Portrait")?.GetComponent<PortraitManagerScript>() is PortraitManagerScript p
			? "portrait " + p.CurrMode + (p.CurrMode == PortraitManagerScript.Modes.Offering ? " " + p.CurrSelec : "")
				+ ", placed " + string.Join(",", Relics.Where(r => GameObject.Find("Placed " + r.name) != null).Select(r => r.name))
				+ ", relics held " + (GameObject.FindWithTag("Player")?.GetComponent<PlayerInventory>() is PlayerInventory held ? Relics.Count(r => held.CheckIfInventoryContains(r.id)) : 0)
				+ (p.Transitioner.activeSelf ? ", passage open" : "") : null);
	}

	/// <summary>
	/// The portrait at x = -4 (PortraitManagerScript: a talk while the player has never held a relic; the offering screen,
	/// stick up/left/down/right for the helmet/amulet/ring/hilt slot, button 2 places the relic held, button 1 leaves;
	/// once all four are placed the portrait darkens and the passage behind it opens). The four relics lie at x = 3, 5, 7
	/// and 9 (RelicXPickUp, RelicXObject 1 until taken). Pref names are the scene's own: PortraitHelmet ... (1 placed),
	/// PortraitHadMemento, PortraitOver (darkened); T.BurDefeated 1 leaves the portrait as it was.
	/// </summary>
	static void BuildRelicPortrait()
	{
		Room(new Vector3(0, 1, 0));
		GameObject frame = Obj("Portrait", null, new Vector3(-4, 1.5f, 0));
		Box(frame, new Vector3(2, 3, 2), true);
		frame.AddComponent<tk2dSprite>();
		frame.AddComponent<AudioSource>();
		Talker(frame).BounceTime = 0.3f;
		frame.GetComponent<DialogScript>().Dialogs.Add(new DialogBuilder { Name = "Portrait", Line1 = "Four hollows wait in the frame.", Line2 = "Something is missing." });
		var portrait = frame.AddComponent<PortraitManagerScript>();
		portrait.T_BurPref = new PrefsBuilderScript("T.BurDefeated", 1);
		portrait.OverPref = "PortraitOver";
		portrait.HadMementoPref = "PortraitHadMemento";
		portrait.InteractingIcon = Obj("Portrait Icon", null, new Vector3(-4, 3.5f, 0), frame);
		portrait.Transitioner = Obj("Portrait Passage", null, new Vector3(-4, 1, 0));
		portrait.Transitioner.SetActive(false);
		portrait.AppearParticlerObjt = Obj("Relic Sparkles", null, new Vector3(-4, 1.5f, 0));
		portrait.AppearParticlerObjt.AddComponent<ParticleSystem>();
		portrait.WhiteFlashFab = Puff("White Flash");
		// [0] browse, [1] place, [3] appear, [4] darkened
		portrait.AuClips = Clips(5);
		portrait.Icons = Enumerable.Repeat(Blank, 9).ToArray();
		portrait.IconsRects = Enumerable.Range(0, 9).Select(i => new Rect(300 + 50 * i, 300, 48, 48)).ToArray();
		// [0] end, [1] start, [2] now, [3] progress; [4] a relic's appearing, [5] its white fading
		portrait.Values = Floats(0, 0, 0, 0, 0.5f, 0.5f);
		Vector3[] slots = { new Vector3(-4, 2.5f, 0), new Vector3(-4.7f, 1.5f, 0), new Vector3(-4, 0.5f, 0), new Vector3(-3.3f, 1.5f, 0) };
		for (int i = 0; i < Relics.Length; i++)
		{
			string name = Relics[i].name;
			GameObject placed = Obj("Placed " + name, null, slots[i], frame);
			placed.AddComponent<tk2dSprite>();
			placed.SetActive(false);
			tk2dSprite white = Obj("White " + name, null, slots[i], frame).AddComponent<tk2dSprite>();
			typeof(PortraitManagerScript).GetField(name + "Object").SetValue(portrait, placed);
			typeof(PortraitManagerScript).GetField(name + "White").SetValue(portrait, white);
			typeof(PortraitManagerScript).GetField(name + "Pref").SetValue(portrait, "Portrait" + name);

			GameObject relic = Obj(name, null, new Vector3(3 + 2 * i, 0.3f, 0));
			relic.AddComponent<tk2dSprite>();
			GameObject reach = Obj(name + " Pickup", null, new Vector3(3 + 2 * i, 0.5f, 0), relic);
			Box(reach, new Vector3(1, 1, 2), true);
			var pick = reach.AddComponent<SceneItemPickUp>();
			pick.SceneObject = relic;
			pick.PickUpPref = "Relic" + name + "PickUp";
			pick.ObjectPref = "Relic" + name + "Object";
			pick.Disappears = true;
			pick.ItemID = Relics[i].id;
			pick.ActionIcon = Obj(name + " Icon", null, new Vector3(3 + 2 * i, 1.5f, 0), relic);
			pick.PickUpSound = Silence;
		}
	}
}
