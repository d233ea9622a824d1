// The start (the host's part): loads a scene and plays it from typed commands, one frame after each.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

static class Program
{
	const string Usage = "usage: tap NAME | key NAME | goto NAME | wait SECONDS | look | quit";

	static void Main(string[] args)
	{
		string data = Path.GetFullPath(Environment.GetEnvironmentVariable("GAME_DATA") ?? "./save");
		Directory.CreateDirectory(data);
		Host.Reset(data);
		Scenes.Register();
		Host.LoadScene(args.Length > 0 ? args[0] : "MenuScene");
		// The launch frame: Start runs, the first menu shows.
		Host.Frame();
		string line;
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null) {
			string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			string verb = words.Length > 0 ? words[0] : "";
			string arg = words.Length > 1 ? words[1].Trim() : "";
			if (verb == "quit") {
				break;
			} else if (verb == "look") {
				Host.Output(Host.Look());
				continue;
			} else if (verb == "tap" && arg != "") {
				if (!Host.Tap(arg)) {
					Host.Output("no object " + arg);
				}
			} else if (verb == "key" && arg != "") {
				Host.Key(arg);
			} else if (verb == "goto" && arg != "") {
				Goto(arg);
			} else if (verb == "wait" && float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) {
				Host.Run(seconds);
			} else {
				Host.Output(Usage);
			}
			Host.Frame();
		}
	}

	// Moves the player (tag Player) onto the named object; its body too, so physics agrees.
	internal static void Goto(string name)
	{
		GameObject target = Host.Find(name);
		GameObject player = GameObject.FindWithTag("Player");
		if (target == null || player == null) {
			Host.Output("no object " + (target == null ? name : "Player"));
			return;
		}
		player.transform.position = target.transform.position;
		Rigidbody body = player.GetComponent<Rigidbody>();
		if (body != null) {
			body.position = target.transform.position;
		}
		Host.Output("goto " + name);
	}
}
