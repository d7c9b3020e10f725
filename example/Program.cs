// The console example that plays Unity's part: it builds each scene the scripts load (Scenes), runs
// frames, takes typed mouse and button input and prints what the scene shows.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
	public static TextWriter Out = Console.Out;

	/// <summary>dotnet run --project example -- [SCENE]; then one command a line from standard input.</summary>
	public static void Main (string[] args)
	{
		Start (args.Length > 0 ? args [0] : "title", "playerprefs.txt");
		for (string line; (line = Console.ReadLine ()) != null;)
			Do (line);
	}

	/// <summary>Keeps the options in that file (none: in memory only) and loads the scene.</summary>
	public static void Start (string scene, string prefs)
	{
		PlayerPrefs.Open (prefs);
		SceneManager.sceneBuilder = name => {
			Out.WriteLine ("scene: " + name);
			Scenes.Build (name);
		};
		// A game starts at its first scene, the title, whose optionstatus reads the saved options that
		// the other scenes use.
		SceneManager.LoadScene ("title");
		Engine.RunFrame ();
		if (scene != "title") {
			SceneManager.LoadScene (scene);
			Engine.RunFrame ();
		}
	}

	public static void Do (string line)
	{
		var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		var command = words.FirstOrDefault ();
		if (command == "wait")
			for (int i = int.Parse (words [1]); i > 0; i--)
				Engine.RunFrame ();
		else if (command == "mouse" || command == "click") {
			Input.mousePosition = new Vector3 (float.Parse (words [1]), float.Parse (words [2]), 0);
			if (command == "click") {
				Input.PressMouse ();
				Engine.RunFrame ();
				Input.ReleaseMouse ();
				Engine.RunFrame ();
			}
		}
		else if (command == "press" || command == "hold" || command == "release") {
			var target = GameObject.Find (words [1]);
			if (target == null)
				Out.WriteLine ("nothing shown is named " + words [1]);
			else if (command == "press")
				target.GetComponent<Button> ()?.Press ();
			else if (command == "hold")
				target.GetComponent<buttoneffect> ()?.down (words [1]);
			else
				target.GetComponent<buttoneffect> ()?.up (words [1]);
		}
		else if (command == "show")
			Show ();
		else if (command != null)
			Out.WriteLine ("commands: wait N, mouse X Y, click X Y, press NAME, hold NAME, release NAME, show");
	}

	/// <summary>
	/// The scene's name, the camera, each Text, each unit, each sprite but the invisible tiles' (tiles,
	/// followers, pictures), the buttons and images shown, and the sounds played since the last show.
	/// </summary>
	static void Show ()
	{
		Out.WriteLine ("scene " + Application.loadedLevelName);
		if (Camera.main)
			Out.WriteLine ("camera " + Camera.main.transform.position);
		foreach (var text in Object.FindObjectsOfType<Text> ())
			Out.WriteLine ("text " + text.gameObject.name + ": " + text.text);
		foreach (var unit in Object.FindObjectsOfType<MonoBehaviour> ().Where (s => s.GetType ().GetField ("nowHP") != null))
			Out.WriteLine ("unit " + unit.GetType ().Name + " " + unit.transform.position + " " + Field (unit, "nowHP") + "/" + Field (unit, "HP")
				+ " " + unit.GetComponent<Animator> ().lastTrigger);
		foreach (var sprite in Object.FindObjectsOfType<SpriteRenderer> ().Where (r => r.sprite != null && r.sprite.name != "invisible"))
			Out.WriteLine ("sprite " + sprite.gameObject.name + ": " + sprite.sprite.name + " at " + sprite.transform.position
				+ (sprite.color.a < 1 ? " alpha " + sprite.color.a.ToString ("0.##") : ""));
		foreach (var image in Object.FindObjectsOfType<Image> ()) {
			var button = image.GetComponent<Button> ();
			Out.WriteLine ((button == null ? "image " : "button ") + image.gameObject.name + (image.sprite ? " " + image.sprite.name : "")
				+ (button != null && !button.interactable ? " (not interactable)" : ""));
		}
		foreach (var source in Object.FindObjectsOfType<AudioSource> ()) {
			foreach (var clip in source.played)
				Out.WriteLine ("sound " + source.gameObject.name + ": " + clip.name + " at volume " + source.volume.ToString ("0.##"));
			source.played.Clear ();
			if (source.isPlaying)
				Out.WriteLine ("playing " + source.gameObject.name + ": " + source.clip.name);
		}
	}

	static object Field (MonoBehaviour script, string name) => script.GetType ().GetField (name).GetValue (script);
}
