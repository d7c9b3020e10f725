/*
 * Runs story scenes, the choice scenes, the ending and the tutorial by clicks and waits, checking
 * the typed text, the next mark, the buttons and which scene loads. A requested scene change shows
 * one frame after its click, so most clicks are followed by a one-frame wait before Show.
 */
using UnityEngine;
using Xunit;

/// <summary>TextController, yesorno, toend and tutorial.</summary>
public class StoryTests : Play
{
	/// <summary>
	/// Alpha of the TextController's SpriteRenderer: 0 while a line types and changing from frame
	/// to frame once it is complete.
	/// </summary>
	static float Mark => GameObject.Find ("TextController").GetComponent<SpriteRenderer> ().color.a;

	/// <summary>Shows all three lines of a story scene: the first comes after a second, each click completes or moves on.</summary>
	void ReadAll () => Do ("wait 70", "click 0 0", "click 0 0", "click 0 0", "click 0 0", "click 0 0", "wait 1");

	[Fact]
	public void Lines_type_out_a_click_completes_or_moves_on_and_after_the_last_line_a_click_loads_the_next_scene ()
	{
		Start ("story1-1");
		Do ("wait 70");
		// After 70 frames only the start of line one is typed, so the rest of its first word may
		// not be there yet.
		Assert.Matches ("text uiText: Line o?n?e?\n", Show ());
		Assert.Equal (0, Mark);
		Do ("click 0 0");
		Assert.Contains ("text uiText: Line one of story1-1.\n", Show ());
		Do ("wait 3");
		float blink = Mark;
		Do ("wait 3");
		Assert.NotEqual (blink, Mark);
		Do ("click 0 0", "wait 60");
		Assert.Contains ("text uiText: Line two of story1-1.\n", Show ());
		Do ("click 0 0", "wait 1");
		Assert.Contains ("scene story1-1", Show ());
		Do ("wait 60");
		Assert.Contains ("text uiText: Line three of story1-1.\n", Show ());
		Assert.Equal (0, Mark);
		Do ("click 0 0");
		Assert.Contains ("scene story1-1\ntext uiText: Line three of story1-1.\n", Show ());
		Do ("wait 1");
		var stage = Show ();
		Assert.Contains ("scene Stage1-2\n", stage);
		// The stage loaded from the story starts fresh, with one point, the unit tab showing and
		// no result image.
		Assert.Contains ("text CostLabel: 1\n", stage);
		Assert.DoesNotContain ("FireBut", stage);
		Assert.DoesNotContain ("image ", stage);
	}

	[Fact]
	public void The_choices_show_when_the_text_is_done_and_lead_to_their_scenes ()
	{
		Start ("story1-0");
		Do ("wait 70");
		Assert.DoesNotContain ("button", Show ());
		ReadAll ();
		var shown = Show ();
		Assert.Contains ("button yesbu", shown);
		Assert.Contains ("button nobu", shown);
		Do ("press yesbu", "wait 1");
		Assert.Contains ("scene tutorial", Show ());
		Start ("story3-2");
		ReadAll ();
		Do ("press nobu", "wait 1");
		Assert.Contains ("scene story3-4", Show ());
	}

	[Fact]
	public void The_ending_loads_gameclear_on_a_click_after_the_text ()
	{
		Start ("story3-3");
		ReadAll ();
		Assert.Contains ("scene story3-3", Show ());
		Do ("click 0 0", "wait 1");
		Assert.Contains ("scene gameclear", Show ());
	}

	[Fact]
	public void The_tutorial_shows_a_picture_a_click_moves_the_overlay_at_the_seventh_then_loads_the_stage ()
	{
		Start ("tutorial");
		// Each click moves test one picture on, and tttt stays at the origin until the click that
		// shows setumei6.
		Assert.Contains ("sprite test: setumei0", Show ());
		Do ("click 0 0", "click 0 0", "click 0 0", "click 0 0", "click 0 0");
		var shown = Show ();
		Assert.Contains ("sprite test: setumei5", shown);
		Assert.Contains ("sprite tttt: tttt at (0, 0, 0)", shown);
		Do ("click 0 0");
		shown = Show ();
		Assert.Contains ("sprite test: setumei6", shown);
		Assert.Contains ("sprite tttt: tttt at (-100, -100, -100)", shown);
		Do ("click 0 0");
		Assert.Contains ("scene Stage1-1", Show ());
	}
}
