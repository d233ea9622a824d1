using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// One engine, one game: the tests play one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A new run of the start, as a player has it: a fresh save folder, the game's statics as a new
// process holds them, the start's scenes, and typed-command helpers.
static class Run
{
	public static string Data;

	// save: what an earlier run left in the save, written through UserPrefs.
	public static void Start(string scene = "MenuScene", Action save = null)
	{
		Data = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Data);
		Host.Output = line => { };
		Host.Reset(Data);
		Fresh(typeof(UserPrefs));
		Fresh(typeof(Variables));
		if (save != null) {
			save();
			UserPrefs.Save();
			Fresh(typeof(UserPrefs));
		}
		Scenes.Register();
		Host.LoadScene(scene);
		Host.Frame();
	}

	// Menus first, as a new user: dog 1, Indoor, the loading.
	public static void ToPlay(Action save = null)
	{
		Start("MenuScene", save);
		Tap("btn_Play");
		Tap("btn_Play");
		Tap("Indoor");
		Wait(2);
	}

	// The runtime does not run a type initializer twice (TypeInitializer.Invoke does nothing), so each
	// field's first value is kept, arrays and tables copied, and put back on every new run.
	static readonly Dictionary<FieldInfo, object> initial = new Dictionary<FieldInfo, object>();

	static void Fresh(Type type)
	{
		foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)) {
			if (!field.IsLiteral && !field.IsInitOnly) {
				if (!initial.TryGetValue(field, out object value)) {
					initial[field] = value = Copy(field.GetValue(null));
				}
				field.SetValue(null, Copy(value));
			}
		}
	}

	static object Copy(object value)
	{
		return value is ICloneable copy && !(value is string) ? copy.Clone() : value;
	}

	public static void Tap(string name)
	{
		Assert.True(Host.Tap(name), "no object " + name);
		Host.Frame();
	}

	public static void Key(string name)
	{
		Host.Key(name);
		Host.Frame();
	}

	public static void Goto(string name)
	{
		Program.Goto(name);
		Host.Frame();
	}

	public static void Wait(float seconds)
	{
		Host.Run(seconds);
		Host.Frame();
	}

	public static string Look()
	{
		return Host.Look();
	}

	// The hint arrow's mesh is on.
	public static bool ArrowShown()
	{
		return Host.Find("ArrowMesh").GetComponent<MeshRenderer>().enabled;
	}

	// The lines printed since `from` (an index into Host.Lines).
	public static string[] Since(int from)
	{
		return Host.Lines.Skip(from).ToArray();
	}
}
