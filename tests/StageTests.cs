using Xunit;

public class StageTests : Play
{
	[Fact]
	public void Points_come_one_per_ten_frames_and_the_clock_counts_whole_seconds ()
	{
		Start ("Stage1-1");
		Do ("wait 129");
		var shown = Show ();
		Assert.Contains ("text CostLabel: 13", shown);
		Assert.Contains ("text keikatime: 2", shown);
	}
}
