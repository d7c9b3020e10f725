/*
 * Places player units from the buy buttons and lets them meet the first enemies, reading position,
 * HP, state and sounds from the show dump and checking HPbar scale and positions on the objects.
 * Lane y 1 lies at depth -0.5, y 0 at -1 and the flyers' y 2 at 1.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The units: marching, fighting, dying, the archers' reach, an elephant walking on after its foe falls and the kaitori's HP.</summary>
public class UnitTests : Play
{
	[Fact]
	public void A_player_unit_marches_right_stops_at_an_enemy_hits_it_and_dies_pushed_away ()
	{
		Start ("Stage1-1");
		Do ("wait 190", "press hoheiBut", "click 1 1", "wait 60");
		// 60 frames after being placed at x 1, the walker stands at x 2.
		Assert.Contains ("unit MyWalker (2, 1, -0.5) 5/5 Walk", Show ());
		Do ("wait 400");
		var shown = Show ();
		Assert.Contains ("unit MyWalker (7, 1, -0.5) 4/5 Buttle", shown);
		Assert.Contains ("unit UIWalker2 (8, 1, -0.5) 5/6 attack", shown);
		Assert.Contains ("sound hoheiMove: list at volume 0.7", shown);
		// HPbar's x scale is nowHP over the full HP, 5 of 6.
		Assert.Equal (5f / 6, Object.FindObjectsOfType<UIWalker2> ().First ().HPbar.transform.localScale.x, 3);
		Do ("wait 300");
		shown = Show ();
		Assert.Matches (@"unit MyWalker \(.*\) 0/5 Dead", shown);
		// The dead walker lies left of x 7, where it fought.
		Assert.True (Object.FindObjectsOfType<MyWalker> ().Single ().transform.position.x < 7);
		Assert.Contains ("unit UIWalker2 (8, 1, -0.5) 1/6 stay", shown);
		// The enemy strikes the fallen walker off its list: fighting the next one leaves it at 0.
		Do ("press hoheiBut", "click 1 1", "wait 500");
		shown = Show ();
		Assert.Contains ("unit MyWalker (7, 1, -0.5) 4/5 Buttle", shown);
		Assert.Matches (@"unit MyWalker \(.*\) 0/5 Dead", shown);
	}

	[Fact]
	public void An_enemy_marches_left_stops_at_a_player_unit_hits_it_and_dies_pushed_away ()
	{
		Start ("Stage1-1");
		Do ("wait 690", "press zoubut", "click 1 0", "wait 400");
		var shown = Show ();
		// The elephant stops at x 4, one tile short of the walker at x 5.
		Assert.Contains ("unit UIWalker2 (5, 0, -1) 3/6 attack", shown);
		Assert.Contains ("unit MyZou (4, 0, -1) 9/12", shown);
		Do ("wait 200");
		shown = Show ();
		Assert.Matches (@"unit UIWalker2 \(.*, -1\) 0/6 Dead", shown);
		Assert.True (Object.FindObjectsOfType<UIWalker2> ().Single (u => u.nowHP <= 0).transform.position.x > 5);
		Assert.Contains ("unit MyZou (4, 0, -1) 6/12", shown);
		Do ("wait 100");
		Assert.Contains ("unit MyZou (6, 0, -1) 6/12", Show ());
		// The elephant strikes the fallen walker off its list: fighting the archer leaves it at 0.
		Do ("wait 300");
		shown = Show ();
		Assert.Contains ("unit MyZou (7, 0, -1) 2/12", shown);
		Assert.Matches (@"unit UIWalker2 \(.*, -1\) 0/6 Dead", shown);
	}

	[Fact]
	public void An_archer_fights_from_one_tile_further_through_its_range_child ()
	{
		Start ("Stage1-1");
		Do ("wait 290", "press YumiBut", "click 1 1", "wait 380");
		var shown = Show ();
		// The archer stops at x 6, two tiles short of the enemy at x 8, where a walker stops at x
		// 7.
		Assert.Contains ("unit MyYumi (6, 1, -0.5) 3/4 attack", shown);
		Assert.Contains ("unit UIWalker2 (8, 1, -0.5) 5/6 attack", shown);
	}

	[Fact]
	public void An_enemy_elephant_walks_on_once_the_unit_it_fought_is_gone ()
	{
		Start ("Stage1-2");
		Do ("wait 190", "press hoheiBut", "click 1 0", "wait 1000");
		var shown = Show ();
		Assert.Contains ("unit MyWalker", shown);
		Assert.Contains ("0/5 Dead", shown);
		// With the walker dead, the elephant has moved on to x 6, at 10 of its 15 HP.
		Assert.Contains ("unit UIZou (6, 0, -1) 10/15 stay", shown);
	}

	[Fact]
	public void A_player_kaitori_dies_and_an_enemy_kaitori_starts_at_full_HP ()
	{
		Start ("Stage3-1");
		Do ("wait 290", "press kaitoribut", "click 1 2", "wait 710");
		// An enemy kaitori comes at x 10 in the y 2 lane at depth 1, with all 8 HP.
		Assert.Contains ("unit UISuperTori (10, 2, 1) 8/8", Show ());
		Do ("wait 370");
		var shown = Show ();
		Assert.Contains ("unit UISuperTori (10, 2, 1) 2/8 attack", shown);
		Assert.Matches (@"unit MySuperTori \(.*\) 0/6 Dead", shown);
	}
}
