// The host's part: runs the frames that Unity would, and turns typed lines into the player's input
// and the physics engine's contacts.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using FlailRider;

public static class Program
{
	/// <summary>
	/// Each frame advances by this fixed step, so one second runs 30 frames.
	/// </summary>
	public const float FrameTime = 1f / 30f;

	public static void Main()
	{
		// A fixed seed makes Unity's random draws, and whatever depends on them, repeat for the
		// same typed lines.
		UnityEngine.Random.InitState(1);
		Scene scene = Scene.Build();
		Frames(1f);
		Console.Write(Screen(false));
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (line.Trim().Length == 0)
			{
				continue;
			}
			Console.WriteLine("> " + line);
			// Do's result decides whether this screen also lists the vehicles.
			bool store = Do(scene, line.Trim());
			Console.Write(Screen(store));
		}
	}

	public static void Frames(float seconds)
	{
		// The count is seconds / FrameTime, rounded: 0.5 gives 15 frames, 0.01 gives 0, and a
		// negative time runs none.
		for (int i = 0; i < Mathf.RoundToInt(seconds / FrameTime); i++)
		{
			Engine.Frame(FrameTime);
		}
	}

	/// <summary>
	/// Carries out one typed line and lets its frames pass; true for a store line. A line naming
	/// nothing there says so and changes nothing.
	/// </summary>
	public static bool Do(Scene scene, string line)
	{
		// Empty entries are dropped, so doubled spaces make no empty words; words after the second
		// are ignored.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string arg = words.Length > 1 ? words[1] : "";
		BoxCollider vehicle = scene.vehicle.GetComponent<BoxCollider>();
		bool acted = true;
		int id;
		// The key is the first word alone, or the first word plus " _" when an argument follows.
		// "wait 2" matches "wait _", "play now" matches nothing, and a failed guard such as "focus
		// on" or "wait x" falls to the default.
		switch (words[0] + (words.Length > 1 ? " _" : ""))
		{
			case "play": acted = Press(scene.play); break;
			case "pause": acted = Press(scene.pause); break;
			case "resume": acted = Press(scene.resume); break;
			case "again": acted = Press(scene.playAgain); break;
			case "back": Engine.KeyUp(KeyCode.Escape); break;
			case "focus _" when arg == "off": Engine.Focus(false); break;
			// Invariant culture makes "0.5" parse the same on every locale; wait returns before
			// the extra half second of frames.
			case "wait _" when float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float seconds):
				Frames(seconds);
				return false;
			case "hit _": acted = Contact(scene.flail.gameObject, Intact(arg)); break;
			case "crash _": acted = Contact(scene.vehicle, Intact(arg)); break;
			case "laser _":
				LaserBeam beam = scene.flail.GetComponentInChildren<LaserBeam>();
				// GetComponentInChildren skips inactive objects, so the beam counts as off while
				// its object is switched off.
				if (beam == null) { Say("the laser beam is not on"); acted = false; break; }
				BoxCollider target = Intact(arg);
				acted = target != null;
				if (acted) beam.SendMessage("OnTriggerEnter", target);
				break;
			case "pickup _":
				// The pool's type name must match the argument exactly, as in "pickup Speed"; the
				// first uncollected pickup of any such pool is taken.
				Collectable pickup = UnityEngine.Object.FindObjectsOfType<ObjectPool>()
					.Where(p => p.type.ToString() == arg)
					.SelectMany(p => p.GetComponentsInChildren<Collectable>())
					.FirstOrDefault(c => !c.collected);
				acted = pickup != null;
				if (acted) scene.vehicle.SendMessage("OnTriggerEnter", pickup.boxColl);
				else Say("no " + arg + " pickup lying in the world");
				break;
			case "ice _" when arg == "on" || arg == "off":
				scene.ice.SendMessage(arg == "on" ? "OnTriggerEnter" : "OnTriggerExit", vehicle);
				break;
			case "warp": scene.warp.SendMessage("OnTriggerEnter", vehicle); break;
			case "language _":
				acted = scene.languageToggles.ContainsKey(arg);
				if (!acted) { Say("no toggle for language " + arg); break; }
				// The toggles share a group: turning one on turns the others off.
				foreach (Toggle other in scene.languageToggles.Values) other.isOn = false;
				scene.languageToggles[arg].isOn = true;
				break;
			// Store lines return true at once, with no frames passed, so the screen that follows
			// lists the vehicles.
			case "buy _" when int.TryParse(arg, out id): FlailRiderIAP.PurchaseVehicle(id); return true;
			case "prize _" when int.TryParse(arg, out id): FlailRiderIAP.SetPrizeVehiclePurchased(id); return true;
			case "price _" when int.TryParse(arg, out id):
				// The product is looked up by the argument's text, while the price is asked for by
				// its parsed number.
				Say(SIS.IAPManager.GetIAPObject(arg) == null ? "no product " + arg : "price of " + arg + ": " + FlailRiderIAP.GetPrice(id));
				return true;
			case "restore": scene.iap.RestorePurchases(); return true;
			default: Say("unknown line: " + line); return false;
		}
		// Only a line that acted gets half a second of frames; a line that named nothing has
		// already said why.
		if (acted)
		{
			Frames(0.5f);
		}
		return false;
	}

	static void Say(string text)
	{
		Console.WriteLine(text);
	}

	static bool Press(Button button)
	{
		// activeInHierarchy is false when any parent is inactive, so a button on a hidden panel
		// counts as not on screen.
		if (!button.gameObject.activeInHierarchy)
		{
			Say("no " + button.name + " on screen");
			return false;
		}
		// One frame passes between pointer down and pointer up, and then the click fires the
		// button's onClick listeners.
		button.OnPointerDown();
		Engine.Frame(FrameTime);
		button.OnPointerUp();
		button.OnPointerClick();
		return true;
	}

	static BoxCollider Intact(string tag)
	{
		// A building counts as intact while its collider is enabled and its parent's y scale is
		// above zero; the first match is used.
		BoxCollider building = UnityEngine.Object.FindObjectsOfType<Building>()
			.Where(b => b.tag == tag && b.boxColl.enabled && b.transform.parent.localScale.y > 0)
			.Select(b => b.boxColl).FirstOrDefault();
		if (building == null)
		{
			Say("no intact " + tag);
		}
		return building;
	}

	static bool Contact(GameObject go, BoxCollider building)
	{
		if (building != null)
		{
			go.SendMessage("OnCollisionEnter", new Collision(building));
		}
		return building != null;
	}

	/// <summary>
	/// Every enabled Text of an active object, the pickups lying in the world and, after a store
	/// line, the vehicles.
	/// </summary>
	public static string Screen(bool store)
	{
		string s = "screen:\n";
		foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.enabled))
		{
			s += "  " + t.name + ": " + t.text + "\n";
		}
		s += "ground:";
		// Each uncollected pickup prints its pool's type, found through its parents, as in
		// "ground: Cash Cash Speed".
		foreach (Collectable c in UnityEngine.Object.FindObjectsOfType<Collectable>().Where(c => !c.collected))
		{
			s += " " + c.GetComponentInParent<ObjectPool>().type;
		}
		s += "\n";
		if (store)
		{
			s += "vehicles:";
			foreach (VehicleID v in VehicleSelection.Instance.vehicles)
			{
				s += " " + v.id + (v.unlocked ? " unlocked," : " locked,");
			}
			s += "\n";
		}
		return s;
	}
}
