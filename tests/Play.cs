using System;
using System.IO;
using Xunit;

// The engine stand-in is one scene for the whole process, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Starts a scene and drives it with the example's own commands, as a player types them.</summary>
public abstract class Play
{
	readonly StringWriter output = new StringWriter ();

	protected Play ()
	{
		Console.SetError (TextWriter.Null);
		Program.Out = output;
	}

	protected void Start (string scene, string prefs = null) => Program.Start (scene, prefs);

	protected void Do (params string[] commands)
	{
		foreach (var command in commands)
			Program.Do (command);
	}

	/// <summary>What the example prints for show.</summary>
	protected string Show ()
	{
		output.GetStringBuilder ().Clear ();
		Program.Do ("show");
		return output.ToString ();
	}
}
