using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The game keeps static singletons, so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the game through the start's own scene and input lines, with its own preferences file.</summary>
public abstract class Game {
	readonly StringWriter output = new StringWriter();

	protected Game(){
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
		Console.SetOut(output);
	}

	/// <summary>Runs the lines as the start reads them, and returns all that was printed so far.</summary>
	protected string Play(params string[] lines){
		foreach (var line in lines) Program.Do(line);
		return output.ToString();
	}

	/// <summary>A fresh game, its balls set apart so that none stands in a shot's way, and the cue ball picked.</summary>
	protected void Pick(string click = "OnWhiteBallClk"){
		Program.Scene();
		Play("wait 1.2");
		float[] x = { -0.4f, 0.4f, 0, 0.4f }, z = { 0.8f, 0.8f, -0.5f, -0.5f };
		for (int i = 0; i < 4; i++) Ball(i).transform.position = new Vector3(x[i], 1.82f, z[i]);
		Play(click, "wait 0.02");
	}

	protected static GameObject Ball(int i){ return GameManager.instance.sball.Balls[i].m_instance; }

	/// <summary>Charges and fires; the lines that follow are the contacts of the shot.</summary>
	protected string Shoot(params string[] contacts){
		return Play(new[] { "OnPowerDrag", "wait 0.1", "OnPowerDragOff", "wait 0.1" }.Concat(contacts).ToArray());
	}

	/// <summary>A whole shot: fired, its contacts, then every ball at rest.</summary>
	protected string Shot(params string[] contacts){
		Shoot(contacts);
		return Play("rest", "wait 0.1");
	}

	protected static int Count(string text, string part){ return text.Split(part).Length - 1; }

	protected static void Near(Vector3 expected, Vector3 actual){
		Assert.True((expected - actual).magnitude < 1e-3f, "expected " + expected + ", got " + actual);
	}
}
