/*
 * Drives Stage1-1, Stage2-2 and Stage3-2 frame by frame and reads points, held sprites, lit tiles,
 * placed units, tab sprites and ability timers off the show dump, checking some scene objects
 * directly. The waits give known point totals: after 190 frames there are the 20 points a hohei
 * costs. The ability tests set a hohei on (1, 0) after 1989 frames of Stage3-2, where it meets a
 * Namazu at x 2.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>GameController on a stage: points, buying and placing units, tabs, abilities and waves.</summary>
public class StageTests : Play
{
	[Fact]
	public void Points_come_one_per_ten_frames_and_the_clock_counts_whole_seconds ()
	{
		Start ("Stage1-1");
		Do ("wait 129");
		var shown = Show ();
		// Thirteen points by frame 129 fit one every ten frames, and 129 frames make 2 whole
		// seconds at 60 frames a second.
		Assert.Contains ("text CostLabel: 13", shown);
		Assert.Contains ("text keikatime: 2", shown);
	}

	[Fact]
	public void A_unit_button_pays_picks_the_unit_up_and_refunds_on_a_second_press ()
	{
		Start ("Stage1-1");
		Do ("wait 190", "press hoheiBut", "mouse 4 2", "wait 1");
		var shown = Show ();
		// The hohei costs all 20 points held, which the refund below brings back.
		Assert.Contains ("text CostLabel: 0", shown);
		Assert.Contains ("sprite hoheiPrefab: hoheiPrefab at (4, 2, -1)", shown);
		Do ("mouse 6 -2", "wait 1");
		Assert.Contains ("sprite hoheiPrefab: hoheiPrefab at (6, -2, -1)", Show ());
		Do ("press hoheiBut", "wait 1");
		shown = Show ();
		Assert.Contains ("text CostLabel: 20", shown);
		Assert.DoesNotContain ("hoheiPrefab", shown);
	}

	[Fact]
	public void Buying_does_nothing_with_too_few_points_or_another_unit_held ()
	{
		Start ("Stage1-1");
		Do ("wait 190", "press KiheiBut", "wait 1");
		var shown = Show ();
		Assert.Contains ("text CostLabel: 20", shown);
		Assert.DoesNotContain ("KiheiPrefab", shown);
		// With a hohei held, the tori press neither charges nor replaces it.
		Do ("press hoheiBut", "press toribut", "wait 1");
		shown = Show ();
		Assert.Contains ("text CostLabel: 0", shown);
		Assert.Contains ("sprite hoheiPrefab", shown);
		Assert.DoesNotContain ("toriPrefab", shown);
	}

	[Fact]
	public void A_click_on_an_accepted_tile_places_the_unit_at_its_lane_depth_under_MyCharaHolder ()
	{
		Start ("Stage1-1");
		Do ("wait 190", "press hoheiBut", "mouse 1 1", "wait 1", "click 1 1");
		var shown = Show ();
		// Lane y 1 is placed at depth -0.5, a new hohei has 5 of 5 HP and the held sprite is gone.
		Assert.Contains ("unit MyWalker (1, 1, -0.5) 5/5", shown);
		Assert.DoesNotContain ("sprite", shown);
		var walker = Object.FindObjectsOfType<MyWalker> ().Single ();
		Assert.Equal ("MyCharaHolder", walker.transform.parent.gameObject.name);
	}

	[Fact]
	public void A_click_on_a_tile_the_held_kind_does_not_accept_leaves_it_held ()
	{
		Start ("Stage1-1");
		// Neither (1, 2) nor (4, 1) takes a hohei, so both clicks leave it held.
		Do ("wait 190", "press hoheiBut", "click 1 2", "click 4 1");
		var shown = Show ();
		Assert.DoesNotContain ("unit MyWalker", shown);
		Assert.Contains ("sprite hoheiPrefab", shown);
		Do ("click 3 -1");
		Assert.Contains ("unit MyWalker (3, -1, -2) 5/5", Show ());
	}

	[Fact]
	public void Hovering_an_accepted_tile_lights_it_and_moving_away_clears_it ()
	{
		Start ("Stage1-1");
		Do ("wait 190", "press hoheiBut", "mouse 2 0", "wait 1");
		Assert.Contains ("sprite 3-2: s3s2", Show ());
		Do ("mouse 2 2", "wait 1");
		Assert.DoesNotContain ("sprite 3-2", Show ());
	}

	[Fact]
	public void The_elephant_lights_its_two_by_three_block ()
	{
		Start ("Stage1-1");
		Do ("wait 690", "press zoubut", "mouse 3 0", "wait 1");
		// Words 1 and 2 of a line such as "sprite 2-2: s2s2" join into "2-2:s2s2"; held Prefab
		// sprites are left out, and sorting makes the dump's order irrelevant.
		var lit = Show ().Split ('\n').Where (l => l.StartsWith ("sprite") && !l.Contains ("Prefab")).Select (l => l.Split (' ') [1] + l.Split (' ') [2]);
		Assert.Equal (new [] { "2-2:s2s2", "2-3:s2s3", "3-2:s3s2", "3-3:s3s3", "4-2:s4s2", "4-3:s4s3" }, lit.OrderBy (l => l));
	}

	[Fact]
	public void The_tabs_swap_the_rows_of_buttons_and_their_sprites ()
	{
		Start ("Stage1-1");
		Do ("press spebut");
		var shown = Show ();
		Assert.Contains ("button spebut speable", shown);
		Assert.Contains ("button unibut unidisable", shown);
		Assert.Contains ("button FireBut", shown);
		Assert.DoesNotContain ("button hoheiBut", shown);
		Do ("press unibut");
		shown = Show ();
		Assert.Contains ("button unibut uniable", shown);
		Assert.Contains ("button hoheiBut", shown);
		Assert.DoesNotContain ("button KiBut", shown);
	}

	[Fact]
	public void Waves_spawn_the_stages_enemies_on_their_frames_at_the_lane_ends ()
	{
		Start ("Stage1-1");
		Do ("wait 298");
		// One UIWalker2 comes at x 10 in each lane, at the same depths placements use.
		Assert.DoesNotContain ("unit", Show ());
		Do ("wait 2");
		var shown = Show ();
		Assert.Contains ("unit UIWalker2 (10, 1, -0.5) 6/6", shown);
		Assert.Contains ("unit UIWalker2 (10, 0, -1) 6/6", shown);
		Assert.Contains ("unit UIWalker2 (10, -1, -2) 6/6", shown);
		Start ("Stage2-2");
		Do ("wait 100");
		Assert.Contains ("unit Dragon (10, 0, -1) 20/20", Show ());
	}

	[Fact]
	public void Fire_doubles_the_player_units_damage_for_thirty_seconds_and_cannot_be_pressed_again_meanwhile ()
	{
		Start ("Stage3-2");
		Do ("wait 1989", "press spebut", "press FireBut", "wait 1");
		var shown = Show ();
		// The text counts down in whole seconds; 60 frames later it reads 29 and points rise from
		// 100 to 106, still one every ten frames.
		Assert.Contains ("text firetext: 30", shown);
		Assert.Contains ("button FireBut (not interactable)", shown);
		Assert.Contains ("text CostLabel: 100", shown);
		Do ("press FireBut", "wait 60");
		shown = Show ();
		Assert.Contains ("text firetext: 29", shown);
		Assert.Contains ("text CostLabel: 106", shown);
		Do ("press unibut", "press hoheiBut", "click 1 0", "wait 65");
		// In the Ki test the same hohei hit takes 1 HP, so 28/30 is one doubled hit.
		Assert.Contains ("unit Namazu (2, 0, -1) 28/30", Show ());
		Do ("wait 1700", "press spebut");
		shown = Show ();
		// 1826 frames after the press, past the 1800 of thirty seconds, the text is empty and the
		// button works again.
		Assert.Contains ("text firetext: \n", shown);
		Assert.Contains ("button FireBut\n", shown);
	}

	[Fact]
	public void Ki_makes_the_enemies_wait_twice_as_long_between_attacks_for_thirty_seconds ()
	{
		Start ("Stage3-2");
		Do ("wait 1989", "press spebut", "press KiBut", "wait 1");
		var shown = Show ();
		Assert.Contains ("text kitext: 30", shown);
		Assert.Contains ("button KiBut (not interactable)", shown);
		Do ("press unibut", "press hoheiBut", "click 1 0", "wait 65");
		shown = Show ();
		// After 65 frames the Namazu has not struck yet, while in the Water test, without Ki, the
		// hohei is already at 4/5.
		Assert.Contains ("unit Namazu (2, 0, -1) 29/30", shown);
		Assert.Contains ("unit MyWalker (1, 0, -1) 5/5", shown);
		Do ("wait 60");
		Assert.Contains ("unit MyWalker (1, 0, -1) 4/5", Show ());
	}

	[Fact]
	public void Water_heals_the_living_player_units_to_full_for_a_hundred_frames ()
	{
		Start ("Stage3-2");
		Do ("wait 1989", "press hoheiBut", "click 1 0", "wait 65");
		Assert.Contains ("unit MyWalker (1, 0, -1) 4/5", Show ());
		Do ("press spebut", "press MizuBut", "wait 1");
		var shown = Show ();
		Assert.Contains ("unit MyWalker (1, 0, -1) 5/5", shown);
		Assert.Contains ("text CostLabel: 86", shown);
		// HPbar's x scale is the HP fraction, so a full heal sets it back to 1.
		Assert.Equal (1f, Object.FindObjectsOfType<MyWalker> ().Single ().HPbar.transform.localScale.x);
		Do ("wait 60");
		// Within the hundred frames the walker stays full; after them the Namazu's hit takes it to
		// 4/5 again.
		Assert.Contains ("unit MyWalker (1, 0, -1) 5/5", Show ());
		Do ("wait 60");
		Assert.Contains ("unit MyWalker (1, 0, -1) 4/5", Show ());
	}
}
