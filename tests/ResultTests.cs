/*
 * Plays whole stages through the Play base to a win or a loss and reads the show dump for the
 * result image and sound, the music, the cost and clock lines and the scene that follows. A prefs
 * file is also written by hand to check that its bgm value reaches the stage music.
 */
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>WinLose and bgmchange: the end of a stage and its music.</summary>
public class ResultTests : Play
{
	[Fact]
	public void A_win_stops_music_points_and_clock_shows_the_win_image_and_loads_the_stages_story ()
	{
		Start ("Stage1-2");
		Do ("wait 190", "press hoheiBut", "click 1 1", "wait 540");
		var shown = Show ();
		Assert.Contains ("unit MyWalker (10, 1, -0.5)", shown);
		Assert.Contains ("image win", shown);
		Assert.Contains ("sound WinLose: Win1 at volume 0.7", shown);
		Assert.DoesNotContain ("playing music", shown);
		Assert.DoesNotContain ("image lose", shown);
		Do ("wait 120");
		var later = Show ();
		Assert.Contains (Line (shown, "text CostLabel"), later);
		Assert.Contains (Line (shown, "text keikatime"), later);
		Do ("wait 235");
		Assert.Contains ("scene Stage1-2", Show ());
		Do ("wait 10");
		Assert.Contains ("scene story1-2", Show ());
		// A win in the frame a wave comes stops the clock there, and the wave still comes only once.
		Start ("Stage3-2");
		Do ("wait 458", "press hoheiBut", "click 1 1", "wait 600");
		shown = Show ();
		Assert.Contains ("image win", shown);
		Assert.Single (Regex.Matches (shown, "unit Namazu"));
	}

	[Fact]
	public void A_loss_stops_the_music_and_shows_retry_and_title_three_seconds_later ()
	{
		Start ("Stage1-2");
		Do ("wait 1385");
		var shown = Show ();
		Assert.Contains ("unit UIZou (1, 0, -1)", shown);
		Assert.Contains ("image lose", shown);
		Assert.Contains ("sound WinLose: Lose1 at volume 0.7", shown);
		Assert.DoesNotContain ("playing music", shown);
		Assert.DoesNotContain ("button yesbut", shown);
		Do ("wait 180");
		shown = Show ();
		Assert.Contains ("button yesbut", shown);
		Assert.Contains ("button nobut", shown);
		Do ("press yesbut", "wait 1");
		shown = Show ();
		Assert.Contains ("scene Stage1-2", shown);
		Assert.Contains ("text CostLabel: 1\n", shown);
		Assert.DoesNotContain ("image lose", shown);
		// 1564 frames plus the one waited after yesbut make 1565, the 1385 + 180 that brought the
		// retry buttons in the first run, so this run has lost again.
		Do ("wait 1564", "press nobut", "wait 1");
		Assert.Contains ("scene title", Show ());
	}

	[Fact]
	public void The_stage_music_plays_at_the_saved_BGM_volume ()
	{
		var prefs = Path.GetTempFileName ();
		// A saved 40 comes back as volume 0.4, a hundredth of the number.
		File.WriteAllText (prefs, "bgm=40\n");
		Start ("Stage1-1", prefs);
		var shown = Show ();
		Assert.Contains ("sound music: BGM at volume 0.4", shown);
		Assert.Contains ("playing music: BGM", shown);
		File.Delete (prefs);
	}

	/// <summary>
	/// Takes the whole line that begins at the first match of start; Substring throws when start is
	/// absent, which fails the test.
	/// </summary>
	static string Line (string shown, string start) => shown.Substring (shown.IndexOf (start)).Split ('\n') [0];
}
