using System;
using System.IO;
using System.Linq;
using UnityEngine;
using FlailRider;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A fresh scene after its opening second, as the program starts.
public abstract class GameTest : IDisposable
{
	protected readonly Scene s;
	protected GameManager g => s.game;
	protected FlailRider.UI ui => s.ui;
	protected VehicleMovement car => VehicleMovement.Instance;

	protected GameTest()
	{
		Engine.Clear();
		UnityEngine.Random.InitState(1);
		s = Scene.Build();
		Program.Frames(1f);
	}

	public void Dispose() => Engine.Clear();

	protected void Do(params string[] lines)
	{
		foreach (string line in lines)
			Program.Do(s, line);
	}

	// What the lines print (Debug lines, analytics events).
	protected string Log(params string[] lines)
	{
		TextWriter old = Console.Out;
		StringWriter w = new StringWriter();
		Console.SetOut(w);
		try { Do(lines); }
		finally { Console.SetOut(old); }
		return w.ToString();
	}

	// The designer's drop chances: only this type drops.
	protected static void Only(ItemTypes type)
	{
		foreach (Item i in ItemDropManager.Instance.items)
			i.baseChance = i.type == type ? 100 : 0;
	}

	protected static Building Find(string tag) => UnityEngine.Object.FindObjectsOfType<Building>().First(b => b.tag == tag);
}
