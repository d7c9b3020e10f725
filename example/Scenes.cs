// The example's scene builders: each scene that the scripts load, holding only the objects and fields
// its scripts use. Art and sounds are blank placeholders named after their field; unit HP and intervals
// are the example's own plain numbers. Each object is named after the field that holds it.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>Fills the emptied scene of that name; gameclear (and any other name) stays empty.</summary>
	public static void Build (string name)
	{
		if (name == "title")
			Title ();
		if (name == "tutorial")
			Tutorial ();
		if (name.StartsWith ("story"))
			Story (name);
		if (name.StartsWith ("Stage"))
			Stage ();
	}

	static void Title ()
	{
		var camera = MainCamera (-5.4f);
		camera.AddComponent<Rigidbody2D> ();
		var back = Make ("back", 0, -8.4f);
		back.tag = "option";
		back.AddComponent<BoxCollider2D> ().size = new Vector2 (2, 1);
		var options = Add<optionstatus> ("optionstatus");
		options.camera = camera;
		foreach (var field in new [] { "bgmText", "seText", "serifText" })
			Set (options, field, Add<Text> (field));
		foreach (var name in new [] { "bgmup", "bgmdown", "seup", "sedown", "serifup", "serifdown" })
			Button (name, null).gameObject.AddComponent<buttoneffect> ();
		Add<MoveToMain> ("MoveToMain").camera = camera;
		Add<MoveToOption> ("MoveToOption").Camera = camera;
	}

	static void Story (string name)
	{
		var controller = Add<TextController> ("TextController");
		controller.gameObject.AddComponent<SpriteRenderer> ().sprite = Art ("mark");
		controller.scenarios = File.ReadAllLines (Path.Combine (AppContext.BaseDirectory, "scenarios.txt"))
			.SkipWhile (line => line != "[" + name + "]").Skip (1).TakeWhile (line => !line.StartsWith ("[")).ToArray ();
		Set (controller, "uiText", Add<Text> ("uiText"));
		if (name == "story1-0" || name == "story3-2") {
			var choice = Add<yesorno> ("yesorno");
			bool opening = name == "story1-0";
			Set (choice, "yesbu", Button ("yesbu", opening ? choice.yes : choice.yes2));
			Set (choice, "nobu", Button ("nobu", opening ? choice.no : choice.no2));
		}
		if (name == "story3-3" || name == "story3-4")
			Add<toend> ("toend");
	}

	static void Tutorial ()
	{
		var tutorial = Add<tutorial> ("tutorial");
		tutorial.test = Add<SpriteRenderer> ("test").gameObject;
		tutorial.tttt = Add<SpriteRenderer> ("tttt").gameObject;
		tutorial.tttt.GetComponent<SpriteRenderer> ().sprite = Art ("tttt");
		for (int i = 0; i < tutorial.setumei.Length; i++)
			tutorial.setumei [i] = Art ("setumei" + i);
	}

	static readonly string[] rowTags = { "SidePanel", "GraPanel", "CentPanel", "GraPanel2", "SidePanel2" };

	/// <summary>
	/// Five rows of ten tiles named row-column, at x = column and y = 3 - row; only columns 1 to 3 carry
	/// the row's tag.
	/// </summary>
	static void Stage ()
	{
		MainCamera (0);
		var invisible = Art ("invisible");
		var tiles = new GameObject [6, 11];
		for (int row = 1; row <= 5; row++)
			for (int column = 1; column <= 10; column++) {
				var tile = tiles [row, column] = Make (row + "-" + column, column, 3 - row);
				tile.AddComponent<SpriteRenderer> ().sprite = invisible;
				tile.AddComponent<BoxCollider2D> ();
				if (column <= 3)
					tile.tag = rowTags [row - 1];
			}
		// Index 0 is unused; then the rows' tiles, column 1 to 10, row after row.
		GameObject[] Lane (params int[] rows) =>
			new GameObject [1].Concat (rows.SelectMany (row => Enumerable.Range (1, 10).Select (column => tiles [row, column]))).ToArray ();
		var ground = Lane (2, 3, 4, 1, 5);
		var sky = Lane (1, 5);
		var middle = Lane (3);

		var music = Make ("music");
		music.AddComponent<AudioSource> ();
		Set (music.AddComponent<bgmchange> (), "BGM", Sound ("BGM"));

		var gc = Add<GameController> ("GameController");
		gc.allPanels = ground;
		gc.invisible = invisible;
		foreach (var field in "s1s1 s1s2 s1s3 s5s1 s5s2 s5s3 s2s1 s2s2 s2s3 s3s1 s3s2 s3s3 s4s1 s4s2 s4s3 spedisable speable unidisable uniable".Split (' '))
			Set (gc, field, Art (field));
		foreach (var field in "CostLabel keikatime firetext kitext".Split (' '))
			Set (gc, field, Add<Text> (field));
		gc.MyCharaHolder = Make ("MyCharaHolder");
		gc.hoheiBut = Button ("hoheiBut", gc.OnWalkerClicked);
		gc.KiheiBut = Button ("KiheiBut", gc.OnKiheiClicked);
		gc.YumiBut = Button ("YumiBut", gc.OnYumiClicked);
		gc.toribut = Button ("toribut", gc.Ontoriclicked);
		gc.kaitoribut = Button ("kaitoribut", gc.Onkaitoriclicked);
		gc.zoubut = Button ("zoubut", gc.Onzouclicked);
		gc.unibut = Button ("unibut", gc.OnUnitClicked);
		gc.spebut = Button ("spebut", gc.OnSpeshalClicked);
		gc.FireBut = Button ("FireBut", gc.OnFireClicked);
		gc.MizuBut = Button ("MizuBut", gc.OnMizuClicked);
		gc.KiBut = Button ("KiBut", gc.OnKiClicked);
		// The followers that track the pointer: a sprite only, with no collider.
		foreach (var field in "hoheiPrefab KiheiPrefab YumiPrefab toriPrefab kaitoriPrefab zouPrefab".Split (' ')) {
			var follower = new GameObject (field);
			follower.AddComponent<SpriteRenderer> ().sprite = Art (field);
			Set (gc, field, Engine.Prefab (follower));
		}
		gc.hoheiMove = Unit<MyWalker> ("hoheiMove", ground, 5);
		gc.KiheiMove = Unit<MyKihei> ("KiheiMove", ground, 8);
		gc.YumiMove = Unit<MyYumi> ("YumiMove", ground, 4, "yyy");
		gc.toriMove = Unit<MyTori> ("toriMove", sky, 4);
		gc.kaitoriMove = Unit<MySuperTori> ("kaitoriMove", sky, 6);
		gc.zouMove = Unit<MyZou> ("zouMove", middle, 12);
		gc.UIhoheiMove = Unit<UIWalker2> ("UIhoheiMove", ground, 6);
		gc.UIKiheiMove = Unit<UIKihei> ("UIKiheiMove", ground, 8);
		gc.UIYumiMove = Unit<UIYumi> ("UIYumiMove", ground, 5, "yyyy");
		gc.UIToriMove = Unit<UITori> ("UIToriMove", sky, 4);
		gc.UIkaitoriMove = Unit<UISuperTori> ("UIkaitoriMove", sky, 8);
		gc.UIzouMove = Unit<UIZou> ("UIzouMove", middle, 15);
		gc.UIdragonMove = Unit<Dragon> ("UIdragonMove", middle, 20);
		gc.UInamazuMove = Unit<Namazu> ("UInamazuMove", middle, 30);

		var winLose = Add<WinLose> ("WinLose");
		winLose.gameObject.AddComponent<AudioSource> ();
		winLose.gamecontroller = gc.gameObject;
		winLose.bgm = music;
		Set (winLose, "Win1", Sound ("Win1"));
		Set (winLose, "Lose1", Sound ("Lose1"));
		winLose.gabagaba = Add<Image> ("gabagaba").gameObject;
		winLose.win = Add<Image> ("win").gameObject;
		winLose.lose = Add<Image> ("lose").gameObject;
		winLose.yesbut = Button ("yesbut", winLose.yes);
		winLose.nobut = Button ("nobut", winLose.no);
	}

	/// <summary>
	/// A unit prefab, tagged Player for the My* scripts and Enemy for the rest, with children HPframe and
	/// HPbar and, for an archer, a range child reaching one tile further ahead. Player units step every 60
	/// frames, enemies every 120, and all hit every 60.
	/// </summary>
	static GameObject Unit<T> (string name, GameObject[] lane, float hp, string range = null) where T : MonoBehaviour, new()
	{
		var unit = new GameObject (name) { tag = typeof (T).Name.StartsWith ("My") ? "Player" : "Enemy" };
		unit.AddComponent<Rigidbody2D> ();
		unit.AddComponent<BoxCollider2D> ().size = new Vector2 (1.2f, 0.6f);
		unit.AddComponent<Animator> ();
		unit.AddComponent<AudioSource> ();
		var script = unit.AddComponent<T> ();
		foreach (var bar in new [] { "HPframe", "HPbar" }) {
			var child = new GameObject (bar);
			child.transform.parent = unit.transform;
			Set (script, bar, child);
		}
		if (range != null) {
			var reach = new GameObject (range) { tag = unit.tag };
			reach.transform.parent = unit.transform;
			var box = reach.AddComponent<BoxCollider2D> ();
			box.size = new Vector2 (1.2f, 0.6f);
			box.offset = new Vector2 (unit.tag == "Player" ? 1 : -1, 0);
		}
		Set (script, "allPanels", lane);
		Set (script, "HP", hp);
		Set (script, "IntervalRange", unit.tag == "Player" ? 59 : 119);
		Set (script, "ButtleIntervalRange", 59);
		Set (script, "list", Sound ("list"));
		Set (script, "listhohei", Sound ("listhohei"));
		return Engine.Prefab (unit);
	}

	static GameObject MainCamera (float y)
	{
		var camera = Make ("Main Camera", 0, y, -10);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera> ();
		return camera;
	}

	static GameObject Make (string name, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject (name);
		go.transform.position = new Vector3 (x, y, z);
		return go;
	}

	static T Add<T> (string name) where T : Component, new() => Make (name).AddComponent<T> ();

	static Button Button (string name, Action onClick)
	{
		var button = Add<Image> (name).gameObject.AddComponent<Button> ();
		button.onClick = onClick;
		return button;
	}

	/// <summary>Sets a public or [SerializeField] field by name; a script without that field is left as it is.</summary>
	static void Set (object script, string field, object value) =>
		script.GetType ().GetField (field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.SetValue (script, value);

	static Sprite Art (string name) => new Sprite { name = name };

	static AudioClip Sound (string name) => new AudioClip { name = name };
}
