/*
 * Holds and releases the title's option buttons, checking the shown values, their limits and the
 * prefs file they are saved to, and clicks to follow the camera's slides. With no prefs file,
 * found here by using a random file name, each value starts at 70.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>optionstatus, buttoneffect, MoveToMain and MoveToOption on the title.</summary>
public class TitleTests : Play
{
	[Fact]
	public void Held_option_buttons_move_the_values_which_are_saved_on_leaving_and_read_at_the_next_start ()
	{
		var prefs = Path.Combine (Path.GetTempPath (), Path.GetRandomFileName ());
		Start ("title", prefs);
		Assert.Contains ("text bgmText: 70", Show ());
		// Thirty frames held move a value by 10, so bgm goes to 80 and se to 60, while serif stays
		// at 70.
		Do ("hold bgmup", "wait 30", "release bgmup", "hold sedown", "wait 30", "release sedown", "wait 5");
		var shown = Show ();
		Assert.Contains ("text bgmText: 80", shown);
		Assert.Contains ("text seText: 60", shown);
		Assert.Contains ("text serifText: 70", shown);
		Assert.False (File.Exists (prefs));
		Do ("click 0 -3", "wait 60");
		Assert.Contains ("text bgmText: \n", Show ());
		// One name=value line per setting is written, and only once the option screen is left.
		Assert.Equal (new [] { "bgm=80", "se=60", "serif=70" }, File.ReadAllLines (prefs).OrderBy (l => l));
		Start ("title", prefs);
		Assert.Contains ("text seText: 60", Show ());
		File.Delete (prefs);
	}

	[Fact]
	public void Option_values_stop_at_0_and_100 ()
	{
		Start ("title");
		// At that rate, 200 frames would take serif past 100 and 300 would take bgm below 0.
		Do ("hold serifup", "wait 200", "release serifup", "hold bgmdown", "wait 300", "release bgmdown", "wait 1");
		var shown = Show ();
		Assert.Contains ("text serifText: 100", shown);
		Assert.Contains ("text bgmText: 0", shown);
	}

	[Fact]
	public void The_back_button_slides_the_camera_up_to_the_title_fast_then_slow_and_it_stops_there ()
	{
		Start ("title");
		var camera = Camera.main.transform;
		Do ("click 5 -3", "wait 10");
		Assert.Equal (-5.4f, camera.position.y);
		Do ("click 0 -3");
		var heights = new List<float> ();
		for (int i = 0; i < 60; i++) {
			heights.Add (camera.position.y);
			Do ("wait 1");
		}
		// The first frame of the slide sets the camera from MoveToMain's starting y, one step behind the curve.
		var steps = heights.Zip (heights.Skip (1), (a, b) => b - a).Skip (1).Where (s => s > 0).ToList ();
		// A middle step more than five times the first and the last shows the slide easing in and
		// out.
		Assert.True (steps [steps.Count / 2] > steps [0] * 5 && steps [steps.Count / 2] > steps.Last () * 5);
		Assert.Equal (0, camera.position.y);
		Do ("wait 60");
		// The same click on a collider set the camera moving right (MoveToOption) by a sixth of a unit.
		Assert.Contains ("camera (0.17, 0, -10)", Show ());
	}

	[Fact]
	public void A_click_on_any_collider_sets_the_camera_moving_right ()
	{
		Start ("title");
		Do ("click 0 -3");
		Assert.Contains ("camera (0.17, ", Show ());
	}
}
